// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Payouts
{
	[Serializable, ProtoContract]
	public class PayoutMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PayoutPoolListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PayoutPoolMessage : ProtobufMessage
	{
	}
}
