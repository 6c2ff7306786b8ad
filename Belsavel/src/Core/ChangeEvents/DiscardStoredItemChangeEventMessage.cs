/*
 * Protobuf message recording that a quantity of one stored item was discarded.
 * StorageModel.SendDiscardChangeEvent queues it on ChangeEventController before the storage is
 * reduced.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents {
	[ProtoContract]
	public class DiscardStoredItemChangeEventMessage : ProtobufMessage, IChangeEvent {
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage {get; set;}
		[ProtoMember(2)]
		public int itemId;
		[ProtoMember(3)]
		public int quantity;
		public DiscardStoredItemChangeEventMessage() {}
		public DiscardStoredItemChangeEventMessage(int itemId, int quantity):this() {
			this.ChangeEventMessage = new ChangeEventMessage();
			this.itemId = itemId;
			this.quantity = quantity;
		}
	}

}
