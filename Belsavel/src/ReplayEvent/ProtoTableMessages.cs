// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.ReplayEvent
{
	/// <summary>
	/// No member is declared, so protobuf-net creates an instance through the implicit public
	/// parameterless constructor.
	/// </summary>
	[Serializable, ProtoContract]
	public class ReplayEventDisplayInfoHelpListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventDisplayInfoMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// [ProtoContract] without ImplicitFields makes protobuf-net's attribute discovery take only
	/// members marked [ProtoMember]. None are marked here, so any field added to this class needs
	/// its own tag to be read or written that way.
	/// </summary>
	[Serializable, ProtoContract]
	public class ReplayEventLeaderboardRewardsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventLeaderboardUserListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventLeaderboardUserMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventLifetimeLeagueMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventListMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Each class here is a separate type, so code can tell these messages apart by type even
	/// though none of them declares a field.
	/// </summary>
	[Serializable, ProtoContract]
	public class ReplayEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventPayerBucketsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventPerformanceTiersRewardsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventProgressLeaderboardMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventProgressListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventProgressMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventRewardTierDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventRewardsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ReplayEventSoloRewardsMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Like the classes above, [Serializable] marks it for .NET runtime serialization as well as
	/// for protobuf use.
	/// </summary>
	[Serializable, ProtoContract]
	public class UserReplayEventLeaderboardInfoMessage : ProtobufMessage
	{
	}
}
