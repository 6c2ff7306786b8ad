using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	/// <summary>
	/// The item and quantity a craft produces.
	/// </summary>
	[Serializable, ProtoContract]
	public class CraftProductMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int quantity;
	}
}
