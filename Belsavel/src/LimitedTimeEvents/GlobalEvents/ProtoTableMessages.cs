// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.LimitedTimeEvents.GlobalEvents
{
	/// <summary>
	/// ProtoContract makes protobuf-net accept the class as a contract type. The class declares no
	/// ProtoMember of its own.
	/// </summary>
	[Serializable, ProtoContract]
	public class GlobalEventGetLeaderboardMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventLeaderboardMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventLeaderboardTeamListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventLeaderboardTeamMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventLeaderboardUserListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventLeaderboardUserMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventProgressListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventProgressMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// The protobuf wire format carries no type name. Whether a payload becomes this type or
	/// GlobalEventRewardTierV2DictionaryMessage depends only on the type it is read as.
	/// </summary>
	[Serializable, ProtoContract]
	public class GlobalEventRewardTierDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventRewardTierV2DictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlobalEventRewardsMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// This is a separate type from GlobalEventRewardsMessage, so code and the type model can tell
	/// the two contracts apart by type even though neither declares members here.
	/// </summary>
	[Serializable, ProtoContract]
	public class GlobalEventRewardsV2Message : ProtobufMessage
	{
	}
}
