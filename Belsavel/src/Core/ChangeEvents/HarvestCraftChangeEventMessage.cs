/*
 * Reports a craft harvested from a cell. The header is held by the CellChangeEventMessage made
 * from the cell id, and ChangeEventMessage forwards to it instead of storing its own.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

// proto-gen: MessageClassPath=Belsavel.Core.Protobuf.ProtobufMessage

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// The finished craft harvested from the cell.
    /// </summary>
    [ProtoContract]
    public class HarvestCraftChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// This constructor sets nothing, so cellChangeEventMessage stays null until protobuf-net
        /// fills field 1 or the two-argument constructor runs. Until then, reading
        /// ChangeEventMessage throws NullReferenceException.
        /// </summary>
        public HarvestCraftChangeEventMessage()
        {
        }

        public HarvestCraftChangeEventMessage(ulong cellId, int craftId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.craftId = craftId;
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        [ProtoMember(2)]
        public int craftId;
    }
}
