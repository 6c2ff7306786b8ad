/*
 * Protobuf shapes for the order board. Slots and tickets each pair item requirements with a reward
 * of coins, experience and favor, and a ticket list also carries minimum and maximum ticket
 * counts.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
[Serializable]
[ProtoContract]
public class OrderSlotListMessage : ProtobufMessage
{
    [ProtoMember(1)]
    public SingleOrderSlotMessage[] slots;
}

[Serializable]
[ProtoContract]
public class OrderTicketListMessage : ProtobufMessage
{
	[ProtoMember(1)]
	public List<SingleOrderTicketMessage> tickets;

	[ProtoMember(2)]
	public int minTickets;

	[ProtoMember(3)]
	public int maxTickets;
}
	
[Serializable]
[ProtoContract]
public class SingleOrderItemRequirementMessage : ProtobufMessage
{
    /// <summary>
    /// Each count field here also carries a server default of 0 through
    /// S8ServerDefaultValueAttribute.
    /// </summary>
    [ProtoMember(1), S8ServerDefaultValueAttribute(0)]
    public int itemId;
    [ProtoMember(2), S8ServerDefaultValueAttribute(0)]
    public int fulfilledCount;
    [ProtoMember(3), S8ServerDefaultValueAttribute(0)]
    public int requiredCount;
}

[Serializable]
[ProtoContract]
public class SingleOrderRewardMessage : ProtobufMessage
{
    [ProtoMember(1), S8ServerDefaultValueAttribute(0)]
    public int coinCount;
    [ProtoMember(2), S8ServerDefaultValueAttribute(0)]
    public int expCount;
    [ProtoMember(3), S8ServerDefaultValueAttribute(0)]
    public int favorCount;
}

[Serializable]
[ProtoContract]
public class SingleOrderSlotMessage : ProtobufMessage
{
	/// <summary>
	/// id is the only member marked IsRequired, so protobuf writes it even when its value is 0.
	/// </summary>
	[ProtoMember(1, IsRequired = true)]
	public int id;
	[ProtoMember(2)]
	public SingleOrderItemRequirementMessage[] ticketInfos;
	[ProtoMember(3)]
	public SingleOrderRewardMessage rewards;
	/// <summary>
	/// readyTime and startTime are 64-bit, unlike the 32-bit times in ItemLootMessage.
	/// </summary>
	[ProtoMember(4)]
	public long readyTime;
	[ProtoMember(5)]
	public string name;
	[ProtoMember(6)]
	public long startTime;
}

[Serializable]
[ProtoContract]
public class SingleOrderTicketMessage : ProtobufMessage
{
    /// <summary>
    /// Ticket ids are strings, which matches nextTicketId in the order-board change events.
    /// </summary>
    [ProtoMember(1)]
    public string id;
    [ProtoMember(2)]
    public SingleOrderItemRequirementMessage[] itemRequirements;
    [ProtoMember(3)]
    public SingleOrderRewardMessage rewards;
    [ProtoMember(4)]
    public string name;
}
}
