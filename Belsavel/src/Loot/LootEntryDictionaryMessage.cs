/*
 * Protobuf loot entries, keyed by entry key, each naming the loot pools it rolls.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContractTemplate]
public class LootEntryDictionaryMessage : ProtobufDictionary<string, LootEntryMessage>
{
}

[Serializable]
[ProtoContract]
public class LootEntryMessage : ProtobufMessage
{
	[ProtoMember(1)]
	public string entryKey;
	[ProtoMember(2)]
	public int minLevel;
	/// <summary>
	/// Zero or less means no upper level limit.
	/// </summary>
	[ProtoMember(3)]
	public int maxLevel;
	[ProtoMember(4)]
	public string[] lootPoolKeys;
}
}
