// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
	[Serializable, ProtoContract]
	public class CellCraftQueueListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CellCraftQueueMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class EnqueueCellCraftQueueSlotChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class FertilizeCellCraftQueueSlotChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class StoreCellCraftQueueItemChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UnlockCellCraftQueueSlotChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserCellCraftQueueMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserCellCraftQueueStateMessage : ProtobufMessage
	{
	}
}
