/*
 * Change event for buying an item and storing it. It wraps a BuyItemChangeEventMessage, and its
 * ChangeEventMessage, which the queue stamps with a version, is the one inside that wrapped
 * message.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [ProtoContract]
    public class BuyAndStoreItemChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// Leaves BuyItemChangeEventMessage null until deserialization sets it; the
        /// ChangeEventMessage getter depends on it.
        /// </summary>
        public BuyAndStoreItemChangeEventMessage()
        {
		}

        public BuyAndStoreItemChangeEventMessage(int itemId) : this()
        {
            this.BuyItemChangeEventMessage = new BuyItemChangeEventMessage(itemId);
        }

        public BuyAndStoreItemChangeEventMessage(int itemId, int quantity) : this()
        {
            this.BuyItemChangeEventMessage = new BuyItemChangeEventMessage(itemId, quantity);
        }

        [ProtoMember(1, Name = "buyItemChangeEventMessage", IsRequired = true)]
        public BuyItemChangeEventMessage BuyItemChangeEventMessage
        {
            get; private set;
        }

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.BuyItemChangeEventMessage.ChangeEventMessage; }
        }
    }
}
