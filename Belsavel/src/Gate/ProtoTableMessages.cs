// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Gate
{
	[Serializable, ProtoContract]
	public class GateListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GateMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GatePassOptionsMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GateProgressListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GateProgressMessage : ProtobufMessage
	{
	}
}
