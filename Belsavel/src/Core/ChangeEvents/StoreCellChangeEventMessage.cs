/*
 * Describes moving a cell's item into storage as a protobuf change event that holds only the cell
 * wrapper at field 1.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Moves a cell's item from the board into storage.
    /// </summary>
    [ProtoContract]
    public class StoreCellChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public StoreCellChangeEventMessage()
        {
        }

        /// <summary>
        /// ChangeEventMessage reads through the wrapper made here; after the parameterless
        /// constructor it stays null until field 1 is read.
        /// </summary>
        public StoreCellChangeEventMessage(ulong cellId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }
    }
}
