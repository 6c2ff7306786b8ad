/*
 * Change-event message for a partly completed order. Besides the slot, the next ticket id and the
 * loot drop id map, it carries a favor amount.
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
public class OrderBoardCompletePartialOrderChangeEventMessage : ProtobufMessage, IChangeEvent
{
	public OrderBoardCompletePartialOrderChangeEventMessage()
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
	public int favorAmount;
	[ProtoMember(5)]
	public IntToIntDictionaryMessage lootDropIds;

	/// <summary>
	/// Unlike the full-order message, this keeps the change-event message made by the constructor
	/// and sets only the data fields.
	/// </summary>
	public void Initialize(int slotId, string nextTicketId, int favorAmount, Dictionary<int, int> lootDropIds)
	{
		this.slotId = slotId;
		this.favorAmount = favorAmount;
		this.nextTicketId = nextTicketId;
		this.lootDropIds = new IntToIntDictionaryMessage(lootDropIds);
	}
}
}
