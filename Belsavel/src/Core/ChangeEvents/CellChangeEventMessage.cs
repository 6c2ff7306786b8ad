using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using Belsavel.Loot;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class CellChangeEventMessage : ProtobufMessage, IChangeEvent, ILootDropChangeEvent
    {
        public CellChangeEventMessage()
        {
        }

        public CellChangeEventMessage(ulong cellId) : this()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
            this.cellId = cellId;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get; private set;
        }

        [ProtoMember(2)]
        public ulong cellId;

        public bool IsValid(ItemLootMessage itemLoot)
        {
            var cell = CellRegistry.Instance.GetCellById(this.cellId);
            if(cell == null)
            {
                return false;
            }

            // Loot is valid only while the cell still holds the item the loot was rolled for.
            if(cell.ItemId != itemLoot.itemId)
            {
                return false;
            }

            // A secondary id of 0 or less on the loot skips the secondary and craft checks.
            if(itemLoot.secondaryItemId > 0)
            {
                // Replacing a field with a new value sometimes doesn't retain the increment effect of the other field so we need to ignore this check in these cases. Currently we don't have a way how to determine this after a replace event, but normally secondaryItemId of a cell should be untouched and always populated if it config file states that the base item always has them as well.
                if(cell.CellInfo.BaseCell.secondaryItemId > 0)
                {
                    if(itemLoot.secondaryItemId != cell.CellInfo.BaseCell.secondaryItemId)
                    {
                        return false;
                    }
                }
                else if(cell.CellInfo.BaseCell.craftId > 0  && itemLoot.secondaryItemId != cell.CellInfo.BaseCell.craftId)
                {
                    return false;
                }
            }

            return true;
        }

        public string LootHashPrefix()
        {
            // Version, time and cell id are joined with no separator, so different triples can
            // produce the same string.
            return ChangeEventMessage.version.ToString() +  ChangeEventMessage.time.ToString() + cellId.ToString();
        }

        public Vector3 DropPosition()
        {
            Cell cell = CellRegistry.Instance.GetCellById(this.cellId);
            if(cell != null)
            {
                return cell.transform.position;
            }
            // When the cell is no longer registered, the drop falls back to the world origin.
            return Vector3.zero;
        }
    }
}
