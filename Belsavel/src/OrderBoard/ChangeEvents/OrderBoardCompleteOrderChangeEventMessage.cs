/*
 * Change-event message that records a completed order: the slot, the next ticket id and a map of
 * loot drop ids to counts, wrapped for protobuf.
 */
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
[Serializable]
[ProtoContract]
public class OrderBoardCompleteOrderChangeEventMessage : ProtobufMessage, IChangeEvent
{
	public OrderBoardCompleteOrderChangeEventMessage()
	{
		ChangeEventMessage = new ChangeEventMessage();
	}
	
	[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
	public ChangeEventMessage ChangeEventMessage {get; private set;}
	
	[ProtoMember(2)]
	public int slotId;
	[ProtoMember(3)]
	public string nextTicketId;
	[ProtoMember(4)]
	public IntToIntDictionaryMessage lootDropIds;

	public void Initialize(int slotId, string nextTicketId, Dictionary<int, int> lootDropIds)
	{
		// Replaces the change-event message created by the constructor with a fresh one before the
		// data fields are filled.
		ChangeEventMessage = new ChangeEventMessage();
		
		this.slotId = slotId;
		this.nextTicketId = nextTicketId;
		this.lootDropIds = new IntToIntDictionaryMessage(lootDropIds);
	}
}
}
