// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.WorldEvent.ChangeEvents
{
	[Serializable, ProtoContract]
	public class BuyWorldEventResourceChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReceiveWorldEventPrizeChangeEventMessage : ProtobufMessage
	{
	}
}
