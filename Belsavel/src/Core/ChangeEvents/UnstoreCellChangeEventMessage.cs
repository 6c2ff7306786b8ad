/*
 * Describes placing a stored item on the board as a protobuf change event: the cell wrapper, then
 * the target x, z and rotation and the item id as fields 2 to 5.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Places a stored item on the board as a cell.
    /// </summary>
    [ProtoContract]
    public class UnstoreCellChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public UnstoreCellChangeEventMessage()
        {
        }

        /// <summary>
        /// The x, z and rotation arguments land in targetX, targetZ and targetRotation, and the
        /// cell id goes into the wrapper.
        /// </summary>
        public UnstoreCellChangeEventMessage(ulong cellId, int x, int z, int rotation, int itemId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);

            this.targetX = x;
            this.targetZ = z;
            this.targetRotation = rotation;
            this.itemId = itemId;
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            // Reads through the wrapper, so it fails while the wrapper is null, as after the
            // parameterless constructor.
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        [S8ServerDefaultValue(0), ProtoMember(2)]
        public int targetX;

        [S8ServerDefaultValue(0), ProtoMember(3)]
        public int targetZ;

        [S8ServerDefaultValue(0), ProtoMember(4)]
        public int targetRotation;

        [S8ServerDefaultValue(0), ProtoMember(5)]
        public int itemId;
    }
}
