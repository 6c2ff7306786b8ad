// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;

namespace Belsavel.Core.Protobuf
{
	/// <summary>
	/// Like every class below, it is marked [Serializable] and [ProtoContract] but declares no
	/// members of its own.
	/// </summary>
	[Serializable, ProtoContract]
	public class AssetMetaInfoDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntArrayMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntToDoubleDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntToFloatDictionaryMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Despite its dictionary name, it derives from ProtobufMessage rather than ProtobufDictionary,
	/// unlike the Facebook friends message, so it declares no key/value access here.
	/// </summary>
	[Serializable, ProtoContract]
	public class IntToIntArrayDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntToLongArrayDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntToLongDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntToStringArrayDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class LongArrayMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class StringArrayMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class StringToBoolDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class StringToFloatDictionaryMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Declares no x, y or z fields of its own, and this class does no conversion to or from
	/// UnityEngine.Vector3.
	/// </summary>
	[Serializable, ProtoContract]
	public class Vector3Message : ProtobufMessage
	{
	}
}
