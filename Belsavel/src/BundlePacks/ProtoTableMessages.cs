// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.BundlePacks
{
	[Serializable, ProtoContract]
	public class BundlePackContentMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BundlePackCriteriaMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BundlePackDisplayInfoMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BundlePackMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BundlePacksDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BundlePacksInfoMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserBundlePackMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserBundlePackOfferCountListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserBundlePackOfferCountMessage : ProtobufMessage
	{
	}
}
