/*
 * Change event for selling the cell with a given id. Like the add-cell event, it keeps its version
 * in a nested CellChangeEventMessage and forwards loot validation and drop position to it.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using Belsavel.Loot;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class SellCellChangeEventMessage : ProtobufMessage, IChangeEvent, ILootDropChangeEvent
    {
        public SellCellChangeEventMessage()
        {
		}

        public SellCellChangeEventMessage(ulong cellId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        public bool IsValid(ItemLootMessage itemLoot)
        {
            return cellChangeEventMessage.IsValid(itemLoot);
        }

        public string LootHashPrefix()
        {
            // Adding the class name keeps this prefix distinct from other events on the same cell
            // with equal version and time.
            return cellChangeEventMessage.LootHashPrefix() + this.GetType().Name;
        }

        public Vector3 DropPosition()
        {
            return cellChangeEventMessage.DropPosition();
        }
    }
}
