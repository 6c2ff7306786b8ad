/*
 * Change event for selling the wall decoration of a given item at grid x,z with its orientation.
 * The parameterless constructor creates the ChangeEventMessage, so any instance has one to receive
 * a queue-assigned version.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class SellWallDecoChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public SellWallDecoChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
		}

        public SellWallDecoChangeEventMessage(int x, int z, int itemId, WallOrientation orientation) : this()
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

        /// <summary>
        /// orientation has no S8ServerDefaultValue attribute, unlike x, z and itemId.
        /// </summary>
        [ProtoMember(5)]
		public WallOrientation orientation;
    }
}
