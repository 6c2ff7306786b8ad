/*
 * Carries a purchase of several items as a change event. Building it without arguments stamps a
 * new ChangeEventMessage header with the current time. The source constructor chains to that one,
 * so the header is set before the source is stored.
 */
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Buys several items at once; index i of itemIds goes with index i of quantities.
    /// </summary>
    [ProtoContract]
    public class BuyAllItemsChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public BuyAllItemsChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        public BuyAllItemsChangeEventMessage(BuyAllItemsChangeEventSource source) : this()
        {
            this.source = source;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        public List<int> itemIds;

        /// <summary>
        /// Callers must keep this list as long as itemIds, because nothing here pairs or checks the
        /// two. Both lists stay null unless they are set or read in.
        /// </summary>
        [ProtoMember(3)]
        public List<int> quantities;

        [ProtoMember(4)]
        public BuyAllItemsChangeEventSource source;
    }
}
