/*
 * Change event recording a favor payment to skip one order board slot's cooldown, with the slot id
 * and cost serialized after the required common change event data.
 */
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
[Serializable]
[ProtoContract]
public class SpeedUpOrderBoardCooldownChangeEventMessage : ProtobufMessage, IChangeEvent
{
	/// <summary>
	/// For deserialization.
	/// </summary>
	public SpeedUpOrderBoardCooldownChangeEventMessage()
	{
	}

	[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
	public ChangeEventMessage ChangeEventMessage {get; private set;}

	[ProtoMember(2)]
	public int slotId;
	[ProtoMember(3)]
	public int favorCost;

	/// <summary>
	/// Cost in favor of skipping this slot's cooldown.
	/// </summary>
	public SpeedUpOrderBoardCooldownChangeEventMessage(int slotId, int favorCost)
	{
		// Each new event gets its own ChangeEventMessage rather than sharing one.
		ChangeEventMessage = new ChangeEventMessage();
		
		this.slotId = slotId;
		this.favorCost = favorCost;
	}
}
}
