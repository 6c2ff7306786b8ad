// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Shop
{
	[Serializable, ProtoContract]
	public class CachedTransactionListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CachedTransactionMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class StoreTransactionResponseMessage : ProtobufMessage
	{
	}
}
