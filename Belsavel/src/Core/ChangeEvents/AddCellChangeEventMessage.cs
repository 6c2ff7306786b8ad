/*
 * Change event for adding an item cell at a board position and rotation. Its version and time live
 * in the nested CellChangeEventMessage, so queue version stamping, loot validation, loot hash and
 * drop position all delegate to that inner message.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using Belsavel.Loot;
using ProtoBuf;
using UnityEngine;

// proto-gen: MessageClassPath=Belsavel.Core.Protobuf.ProtobufMessage

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class AddCellChangeEventMessage : ProtobufMessage, IChangeEvent, ILootDropChangeEvent
    {
        /// <summary>
        /// Leaves cellChangeEventMessage null, so ChangeEventMessage and the loot methods need it
        /// filled by deserialization first.
        /// </summary>
        public AddCellChangeEventMessage()
        {
		}

        public AddCellChangeEventMessage(ulong cellId, int x, int z, int rotation, int itemId) : this()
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

        public bool IsValid(ItemLootMessage itemLoot)
        {
            return cellChangeEventMessage.IsValid(itemLoot);
        }

        public string LootHashPrefix()
        {
            // Appends the class name to the inner prefix of version, time and cell id, so an add
            // and a sell on the same cell with equal version and time get different prefixes.
            return cellChangeEventMessage.LootHashPrefix() + this.GetType().Name;
        }

        public Vector3 DropPosition()
        {
            return cellChangeEventMessage.DropPosition();
        }
    }
}
