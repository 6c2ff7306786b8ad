// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.LimitedTimeEvents
{
	[Serializable, ProtoContract]
	public class CollectEventCompletedRewardsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CollectEventCompletedRewardsResponseMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class EventStateFinishedChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class EventTaskFinishedChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LimitedTimeEventListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LimitedTimeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LimitedTimeEventProgressListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LimitedTimeEventProgressMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LimitedTimeEventTaskMessage : ProtobufMessage
	{
	}
}
