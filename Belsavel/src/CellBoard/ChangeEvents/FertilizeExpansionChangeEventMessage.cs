/*
 * Change event asking to fertilize an expansion at a given prorated cost. Its required
 * ChangeEventMessage header is created only by the two-argument constructor.
 */
using ProtoBuf;

namespace Belsavel.CellBoard.ChangeEvents
{
    [ProtoContract]
    public class FertilizeExpansionChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    , Belsavel.Core.ISerializableByteArray
    {
        [ProtoMember(1, IsRequired = true, Name = "changeEventMessage")]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; private set; }

        [ProtoMember(2)]
        public int expansionId;
        [ProtoMember(3)]
        public int proratedFertilizeCost;

        public FertilizeExpansionChangeEventMessage()
        {}

        public FertilizeExpansionChangeEventMessage(int expansionId, int proratedFertilizeCost)
        : this()
        {
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
            this.expansionId = expansionId;
            // The cost is stored exactly as given; this class does no proration itself.
            this.proratedFertilizeCost = proratedFertilizeCost;
        }

    }
}
