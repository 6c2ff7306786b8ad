// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.DecorationNodes
{
	[Serializable, ProtoContract]
	public class DecorationNodeListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DecorationNodeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DecorationNodeTypeEntryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DecorationNodeTypeListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DecorationNodeTypeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserDefinedNodeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserDefinedNodesMessage : ProtobufMessage
	{
	}
}
