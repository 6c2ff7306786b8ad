/*
 * Protobuf message pairing a part id with a quantity, as listed in an item's parts.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class ItemPartMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int partId;
		[ProtoMember(2)] public int quantity;
	}
}
