using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Currency
{
	/// <summary>
	/// A price.
	/// </summary>
	[Serializable, ProtoContract]
	public class CostMessage : ProtobufMessage
	{
	}
}
