/*
 * Describes a tap on a cell as a protobuf change event whose only field is the cell wrapper at
 * field 1.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Records a tap on a cell.
    /// </summary>
    [ProtoContract]
    public class TapOnCellChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public TapOnCellChangeEventMessage()
        {
        }

        /// <summary>
        /// After the parameterless constructor the wrapper stays null until field 1 is read, and
        /// ChangeEventMessage cannot be read before then.
        /// </summary>
        public TapOnCellChangeEventMessage(ulong cellId) : this()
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
