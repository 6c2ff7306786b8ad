// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
	[Serializable, ProtoContract]
	public class AppVersionsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class AssetLODDeviceTierCacheMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class AssetMetaInfoMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CleanClientAssetBundleCacheCacheMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CriteriaAndMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CriteriaOrMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CriterionMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class EditUsernameMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventClientLevelBeatenCountMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ItemRequirementMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LevelScheduleMessage : ProtobufMessage
	{
	}
}
