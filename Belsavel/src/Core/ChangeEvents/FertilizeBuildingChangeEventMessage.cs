/*
 * Change event for fertilizing a building cell, carrying the cell id in a nested
 * CellChangeEventMessage together with a prorated cost. The version the queue assigns lands in
 * that nested message.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

// proto-gen: MessageClassPath=Belsavel.Core.Protobuf.ProtobufMessage

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class FertilizeBuildingChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// Leaves cellChangeEventMessage null; ChangeEventMessage needs it set by deserialization
        /// or the other constructor.
        /// </summary>
        public FertilizeBuildingChangeEventMessage()
        {
		}

        public FertilizeBuildingChangeEventMessage(ulong cellId, int proratedFertilizedCost) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.proratedFertilizedCost = proratedFertilizedCost;
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        [ProtoMember(2)]
        public int proratedFertilizedCost;
    }
}
