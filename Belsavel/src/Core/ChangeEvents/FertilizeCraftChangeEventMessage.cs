/*
 * Asks for a cell's craft to be finished at once. Its header lives in a CellChangeEventMessage
 * built from the cell id, and ChangeEventMessage forwards to that header.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

// proto-gen: MessageClassPath=Belsavel.Core.Protobuf.ProtobufMessage

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Finishes the cell's craft now for the prorated favor cost.
    /// </summary>
    [ProtoContract]
    public class FertilizeCraftChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public FertilizeCraftChangeEventMessage()
        {
        }

        public FertilizeCraftChangeEventMessage(ulong cellId, int proratedFertilizedCost) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.proratedFertilizedCost = proratedFertilizedCost;
        }

        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// This reads through cellChangeEventMessage, which the parameterless constructor leaves
        /// null. Build the message with a cell id, or fill it by deserialization, before reading
        /// this, or it throws NullReferenceException.
        /// </summary>
        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }

        [ProtoMember(2)]
        public int proratedFertilizedCost;
    }
}
