/*
 * Change event recording a wall decoration item placed at grid x,z with a wall orientation. Unlike
 * the cell-based events, it owns its ChangeEventMessage directly.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class AddWallDecoChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public AddWallDecoChangeEventMessage()
        {
            // Creating it here means both constructors give the queue a ChangeEventMessage to
            // stamp with a version.
            this.ChangeEventMessage = new ChangeEventMessage();
		}

        public AddWallDecoChangeEventMessage(int x, int z, int itemId, WallOrientation orientation)
            : this()
        {
            this.x = x;
            this.z = z;
			this.itemId = itemId;
            this.orientation = orientation;
        }

        [ProtoMember(1, IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            set;
        }

        [S8ServerDefaultValue(0), ProtoMember(2)]
        public int x;

        [S8ServerDefaultValue(0), ProtoMember(3)]
        public int z;

        [S8ServerDefaultValue(0), ProtoMember(4)]
        public int itemId;

        [ProtoMember(5)]
		public WallOrientation orientation;
    }
}
