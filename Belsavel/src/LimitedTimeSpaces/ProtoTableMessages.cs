// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.LimitedTimeSpaces
{
	[Serializable, ProtoContract]
	public class LimitedTimeSpaceListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LimitedTimeSpaceMessage : ProtobufMessage
	{
	}
}
