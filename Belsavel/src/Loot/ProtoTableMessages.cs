// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
	[Serializable, ProtoContract]
	public class LootDropListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LootEntryListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LootPoolListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserLootTrackingListMessage : ProtobufMessage
	{
	}
}
