/*
 * Describes a craft started on a cell as a protobuf change event: the cell wrapper at field 1 and
 * the craft id at field 2.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

// proto-gen: MessageClassPath=Belsavel.Core.Protobuf.ProtobufMessage

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// The craft started on the cell.
    /// </summary>
    [ProtoContract]
    public class StartCraftChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// Leaves cellChangeEventMessage null, so ChangeEventMessage cannot be read until field 1
        /// is deserialized.
        /// </summary>
        public StartCraftChangeEventMessage()
        {
        }

        public StartCraftChangeEventMessage(ulong cellId, int craftId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.craftId = craftId;
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            // Has no ProtoMember, so the common event data travels only inside field 1.
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        [ProtoMember(2)]
        public int craftId;
    }
}
