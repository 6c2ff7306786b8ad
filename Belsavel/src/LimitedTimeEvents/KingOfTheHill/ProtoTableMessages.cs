// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.LimitedTimeEvents.KingOfTheHill
{
	/// <summary>
	/// Serializable also lets .NET and Unity serialization accept the type. ProtoContract marks it
	/// for protobuf-net, with no ProtoMember fields declared here.
	/// </summary>
	[Serializable, ProtoContract]
	public class KingOfTheHillBracketListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillBracketMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Every type in this file derives directly from ProtobufMessage. Each can therefore be passed
	/// to PlayerPrefsX.SetProtobufMessage and read back through GetProtobufMessage&lt;T&gt;.
	/// </summary>
	[Serializable, ProtoContract]
	public class KingOfTheHillDethronementChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillEnthronementMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillEventProgressListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillEventProgressMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillGetPotentialBracketMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillLeaderboardMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillLeaderboardRewardDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillLeaderboardUserListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillLeaderboardUserMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class KingOfTheHillMatchmakeUserMessage : ProtobufMessage
	{
	}
}
