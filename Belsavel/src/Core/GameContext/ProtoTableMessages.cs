// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	[Serializable, ProtoContractTemplate]
	public class FacebookFriendPlayingGameDictionaryMessage : ProtobufDictionary<string, FacebookFriendPlayingGameMessage>
	{
	}

	[Serializable, ProtoContract]
	public class QuestListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SharedQuestProgressMapMessage : ProtobufMessage
	{
	}
}
