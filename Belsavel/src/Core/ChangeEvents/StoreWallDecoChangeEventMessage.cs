/*
 * Describes taking a wall decoration into storage as a protobuf change event: the x and z
 * coordinates, the item id and the wall orientation, beside the shared ChangeEventMessage at field
 * 1.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Moves a wall decoration from the wall into storage.
    /// </summary>
    [ProtoContract]
    public class StoreWallDecoChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public StoreWallDecoChangeEventMessage()
        {
            // Set here so the property is not null on a new object; reading field 1 replaces it.
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        public StoreWallDecoChangeEventMessage(int x, int z, int itemId, WallOrientation orientation) : this()
        {
            this.x = x;
            this.z = z;
            this.itemId = itemId;
            this.orientation = orientation;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        [S8ServerDefaultValue(0), ProtoMember(2)]
        public int x;

        [S8ServerDefaultValue(0), ProtoMember(3)]
        public int z;

        [S8ServerDefaultValue(0), ProtoMember(4)]
        public int itemId;

        /// <summary>
        /// Tags 1 to 5 are the wire format, so changing a number breaks reading messages written
        /// with the old one.
        /// </summary>
        [ProtoMember(5)]
        public WallOrientation orientation;
    }
}
