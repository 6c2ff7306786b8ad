/*
 * Protobuf item id and quantity pair. Scheduled grants keep lists of these, summing quantities for
 * the same id.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class ItemQuantityMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int quantity;

		public ItemQuantityMessage()
		{

		}

		public ItemQuantityMessage(int itemId, int quantity)
		{
			this.itemId = itemId;
			this.quantity = quantity;
		}
	}
}
