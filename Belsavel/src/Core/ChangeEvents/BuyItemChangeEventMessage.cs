/*
 * Carries one item purchase as a change event. Every constructor path runs the parameterless one,
 * which stamps a new header with the current time.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Buys an item; the quantity is 1 unless given.
    /// </summary>
    [ProtoContract]
    public class BuyItemChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public BuyItemChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        /// <summary>
        /// Chaining to this() keeps the header set. For example, new BuyItemChangeEventMessage(42)
        /// buys one of item 42.
        /// </summary>
        public BuyItemChangeEventMessage(int itemId, int quantity = 1) : this()
        {
            this.itemId = itemId;
            this.quantity = quantity;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        public int itemId;

        [ProtoMember(3)]
        public int quantity;
    }
}
