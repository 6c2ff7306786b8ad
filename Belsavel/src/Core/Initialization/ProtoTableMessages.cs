// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.Initialization
{
	[Serializable, ProtoContract]
	public class AppConfigFieldsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PrefabPreloadInfoMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PrefabPreloadMapMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PreloadedPrefabEntryMessage : ProtobufMessage
	{
	}
}
