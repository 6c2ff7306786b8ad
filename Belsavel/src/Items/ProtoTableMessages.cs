// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class BoostSalePackageListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BoostSalePackageMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class CellBoardItemListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ItemListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ItemQuantityListMessage : ProtobufMessage
	{
	}
}
