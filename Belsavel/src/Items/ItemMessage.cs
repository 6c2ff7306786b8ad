/*
 * Protobuf message for an item id, a display name and a quantity.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class ItemMessage: ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int quantity;

		public ItemMessage()
		{

		}

		public ItemMessage(int itemId, int quantity) : this()
		{
			this.itemId = itemId;
			this.quantity = quantity;
		}

		/// <summary>
		/// Gives the id as a string key, so itemId 42 yields "42".
		/// </summary>
		public string ItemKey { get {return itemId.ToString(); } }
	}
}
