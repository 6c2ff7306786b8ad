// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Puzzle
{
	[Serializable, ProtoContract]
	public class LevelResourceAmountListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LevelResourceAmountMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PuzzleItemRewardListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class PuzzleItemRewardMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SaveEditedLevelDataMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SaveWorldMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TileMessage : ProtobufMessage
	{
	}
}
