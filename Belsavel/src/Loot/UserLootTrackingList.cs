/*
 * Game-context model that holds roll counters per drop id. LootManager reads them to decide forced
 * drops and writes them after each kept pick. The indexer throws on an unknown id, while
 * LoadByDropId returns null.
 */
using Belsavel.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContract]
public class UserLootTrackingList : GameContextModel<UserLootTrackingDictionaryMessage, UserLootTrackingList>
{
	public UserLootTrackingMessage this[int dropId]
	{
		get { return Data.data[dropId]; }
	}

	public bool ContainsDropId( int dropId )
	{
		return Data.data.ContainsKey(dropId);
	}

	public UserLootTrackingMessage LoadByDropId( int dropId )
	{
		if ( !Data.data.ContainsKey(dropId) )
		{
			return null;
		}
		return this[dropId];
	}
	
	public void UpdateOrAddUserLootTracking( UserLootTrackingMessage userLootTrackingMessage )
	{
		// Stores the message under its own dropId and replaces any existing entry for that id.
		Data.data[userLootTrackingMessage.dropId] = userLootTrackingMessage;
	}
	
	public ICollection UserLootTracking
	{
		get { return Data.data.Values; }
	}
}
}
