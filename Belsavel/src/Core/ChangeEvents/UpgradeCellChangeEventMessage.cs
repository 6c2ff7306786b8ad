/*
 * Describes a cell's item changing to another item as a protobuf change event: the cell wrapper at
 * field 1 and the item id the cell now holds at field 2.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// A cell's item has become the next item of its upgrade chain.
    /// </summary>
    [ProtoContract]
    public class UpgradeCellChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public UpgradeCellChangeEventMessage()
        {
        }

        /// <summary>
        /// ChangeEventMessage needs the wrapper made here; after the parameterless constructor it
        /// is null until field 1 is read.
        /// </summary>
        public UpgradeCellChangeEventMessage(ulong cellId, int itemId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.itemId = itemId;
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int itemId;

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }
    }
}
