/*
 * Change-event message that records a discarded ticket in one order slot and the id of the ticket
 * that follows.
 */
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
[Serializable]
[ProtoContract]
public class OrderBoardDiscardTicketChangeEventMessage : ProtobufMessage, IChangeEvent
{
	/// <summary>
	/// For deserialization.
	/// </summary>
	public OrderBoardDiscardTicketChangeEventMessage()
	{
	}

	[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
	public ChangeEventMessage ChangeEventMessage {get; private set;}

	[ProtoMember(2)]
	public int slotId;
	[ProtoMember(3)]
	public string nextTicketId;

	/// <summary>
	/// The parameterless constructor leaves ChangeEventMessage unset; this constructor creates it
	/// before setting the fields.
	/// </summary>
	public OrderBoardDiscardTicketChangeEventMessage(int slotId, string nextTicketId)
	{
		ChangeEventMessage = new ChangeEventMessage();
		
		this.slotId = slotId;
		this.nextTicketId = nextTicketId;
	}
}
}
