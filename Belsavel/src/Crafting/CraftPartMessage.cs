using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	/// <summary>
	/// A stored item and how many of it a craft uses up.
	/// </summary>
	[Serializable, ProtoContract]
	public class CraftPartMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int quantity;
	}
}
