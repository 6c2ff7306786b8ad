// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social
{
	[Serializable, ProtoContract]
	public class AppRequestInfoDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class AppRequestInfoGroupMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class AppRequestUserInfoMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ForeignUserInfoMessage : ProtobufMessage
	{
	}
}
