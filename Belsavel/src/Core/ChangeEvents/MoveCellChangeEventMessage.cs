/*
 * Records a cell move as a protobuf change event: target X and Z, plus a rounded Y rotation when
 * built from a cell message. Versioning, loot validity, loot hash prefix and drop position all
 * come from a nested CellChangeEventMessage built from the cell id.
 */
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;
using Belsavel.Loot;
using System.ComponentModel;
using ProtoBuf;
using UnityEngine;


namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class MoveCellChangeEventMessage : ProtobufMessage, IChangeEvent, ILootDropChangeEvent
    {
        public MoveCellChangeEventMessage()
        {
		}

        public MoveCellChangeEventMessage(ulong cellId, int x, int z) : this()
        {
            // The version lives in this nested message and is stamped later, when the change event
            // queue adds the event.
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);

            this.targetX = x;
            this.targetZ = z;
        }

        /// <summary>
        /// Only this constructor sets targetRotation; the coordinate constructor leaves it at 0,
        /// which is then left out when serialized.
        /// </summary>
        public MoveCellChangeEventMessage(CellMessage cellMessageAfterMove) :
                    this(cellMessageAfterMove.cellId, cellMessageAfterMove.ServerX, cellMessageAfterMove.ServerZ)
        {
            // The Y euler angle is rounded to whole degrees, for example 89.6 becomes 90.
            this.targetRotation = Mathf.RoundToInt(cellMessageAfterMove.Rotation.eulerAngles.y);
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        /// <summary>
        /// This uses DefaultValue rather than S8ServerDefaultValue, so with protobuf-net a value of
        /// 0 is left out of the serialized output.
        /// </summary>
        [DefaultValue(0), ProtoMember(2)]
        public int targetX;

        [DefaultValue(0), ProtoMember(3)]
        public int targetZ;

        [DefaultValue(0), ProtoMember(4)]
        public int targetRotation;

        public bool IsValid(ItemLootMessage itemLoot)
        {
            return this.cellChangeEventMessage.IsValid(itemLoot);
        }

        public string LootHashPrefix()
        {
            // The result ends with "MoveCellChangeEventMessage", so loot rolled for a move differs
            // from loot for another event kind on the same cell and version.
            return this.cellChangeEventMessage.LootHashPrefix() + this.GetType().Name;
        }

        public Vector3 DropPosition()
        {
           return cellChangeEventMessage.DropPosition();
        }
    }
}
