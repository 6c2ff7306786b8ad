// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[Serializable, ProtoContract]
	public class CollectMembershipMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DebugForceSDVUpdateMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GetInstalledBinaryListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GetReplayEventLeaderboardMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillDethronementPollMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LoginResponseMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RealTimeCredentialResponseMessage : ProtobufMessage
	{
	}
}
