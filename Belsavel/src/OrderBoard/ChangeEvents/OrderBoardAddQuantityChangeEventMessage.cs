/*
 * Change-event message that records items added to one order slot. The item and count pairs are
 * flattened into parallel arrays for protobuf.
 */
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
[Serializable]
[ProtoContract]
public class OrderBoardAddQuantityChangeEventMessage : ProtobufMessage, IChangeEvent
{
	/// <summary>
	/// For deserialization.
	/// </summary>
	public OrderBoardAddQuantityChangeEventMessage()
	{
	}

	[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
	public ChangeEventMessage ChangeEventMessage {get; private set;}

	[ProtoMember(2)]
	public int slotId;
	[ProtoMember(3)]
	public int[] itemList;
	[ProtoMember(4)]
	public int[] countList;

	/// <summary>
	/// Example: the pairs (12, 3) and (40, 1) give itemList [12, 40] and countList [3, 1]; both
	/// arrays share one length, and matching indexes belong to the same pair.
	/// </summary>
	public OrderBoardAddQuantityChangeEventMessage(int slotId, KeyValuePair<int, int>[] itemIdCountList)
	{
		ChangeEventMessage = new ChangeEventMessage();
		
		this.slotId = slotId;
		itemList = new int[itemIdCountList.Length];
		countList = new int[itemIdCountList.Length];
		
		for(int i=0; i <  itemIdCountList.Length; i++)
		{
			itemList[i] = itemIdCountList[i].Key;
			countList[i] = itemIdCountList[i].Value;
		}
	}
}
}
