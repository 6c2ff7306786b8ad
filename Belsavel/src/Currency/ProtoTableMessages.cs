// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Currency
{
	[Serializable, ProtoContract]
	public class GameCurrencyAmountGroupMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GameCurrencyAmountMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GameCurrencyExchangeRateListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GameCurrencyExchangeRateMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GameCurrencyListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GameCurrencyMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class IntToCostMessageDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserGameCurrencyCapListMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserGameCurrencyCapMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class UserGameCurrencyListMessage : ProtobufMessage
	{
	}
}
