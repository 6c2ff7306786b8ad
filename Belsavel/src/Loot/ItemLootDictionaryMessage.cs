/*
 * Protobuf message types for item-linked loot: an int-keyed dictionary of records that tie an item
 * to quest ids, a start and end time, a level range and loot entry keys.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContractTemplate]
public class ItemLootDictionaryMessage : ProtobufDictionary<int, ItemLootMessage>
{
}

[Serializable]
[ProtoContract]
public class ItemLootMessage : ProtobufMessage
{
	[ProtoMember(1)]
	public int id;
	[ProtoMember(2)]
	public int itemId;
	[ProtoMember(3)]
	public int secondaryItemId;
	[ProtoMember(4)]
	public string changeEvent;
	[ProtoMember(5)]
	public int[] activeQuestIds;
	[ProtoMember(6)]
	public int startTime;
	[ProtoMember(7)]
	public int endTime;
	[ProtoMember(8)]
	public int minLevel;
	[ProtoMember(9)]
	public int maxLevel;
	[ProtoMember(10)]
	public string[] lootEntryKeys;
}
}
