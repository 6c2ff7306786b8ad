/*
 * Change event asking for an expansion to be added, optionally paid for with favor. It carries a
 * ChangeEventMessage header that protobuf-net marks as required.
 */
using ProtoBuf;

namespace Belsavel.CellBoard.ChangeEvents
{
    [ProtoContract]
    public class AddExpansionChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    , Belsavel.Core.ISerializableByteArray
    {
        [ProtoMember(1, IsRequired = true, Name = "changeEventMessage")]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; private set; }

        [ProtoMember(2)]
        public int expansionId;
        [ProtoMember(3)]
        public bool withFavor;
        [ProtoMember(4)]
        public int startingCellId;

        /// <summary>
        /// Leaves ChangeEventMessage null and the fields at their defaults; protobuf-net can
        /// construct instances through it.
        /// </summary>
        public AddExpansionChangeEventMessage()
        {}

        public AddExpansionChangeEventMessage(int expansionId, bool withFavor)
        :this()
        {
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
            this.expansionId = expansionId;
            this.withFavor = withFavor;
            // This constructor always sets startingCellId to 1, and callers cannot pass another
            // value.
            this.startingCellId = 1;
        }

    }
}
