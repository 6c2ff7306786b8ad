using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Currency
{
	/// <summary>
	/// A price, in cash and in favor points as the other priced messages hold it (cost, favorCost).
	/// </summary>
	[Serializable, ProtoContract]
	public class CostMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int cost;
		[ProtoMember(2)] public int favorCost;
	}
}
