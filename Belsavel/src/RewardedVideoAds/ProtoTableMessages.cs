// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.RewardedVideoAds
{
	/// <summary>
	/// With no declared members, it adds nothing to what ProtobufMessage holds. A field added here
	/// needs a [ProtoMember] tag for protobuf-net's attribute discovery to see it.
	/// </summary>
	[Serializable, ProtoContract]
	public class RewardedVideoAdsConfigMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RewardedVideoAdsLimiterMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RewardedVideoAdsRewardPlacementToSequenceDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RewardedVideoAdsRewardPlacementToSequenceMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Each class is its own type, so code can tell these messages apart by type alone.
	/// </summary>
	[Serializable, ProtoContract]
	public class RewardedVideoAdsRewardSequenceEntryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RewardedVideoAdsRewardSequenceIdToSequenceDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RewardedVideoAdsRewardSequenceMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RewardedVideoAdsUserViewsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserRewardedVideoAdsRewardSequenceDataMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Having no declared constructor, it gets the implicit public parameterless one, which
	/// protobuf-net calls to create an instance.
	/// </summary>
	[Serializable, ProtoContract]
	public class UserRewardedVideoAdsRewardSequenceDictionaryMessage : ProtobufMessage
	{
	}
}
