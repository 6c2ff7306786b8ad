// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.OrderBoard
{
	[Serializable, ProtoContract]
	public class ActiveOrdersDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class OrderDiscardComponentMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class OrderItemRewardsComponentMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class OrderMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserActiveOrdersPerBoardDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserBufferedOrdersMessage : ProtobufMessage
	{
	}
}
