// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Energy
{
	[Serializable, ProtoContract]
	public class OutOfEnergyPromotionDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class OutOfEnergyPromotionMessage : ProtobufMessage
	{
	}
}
