/*
 * Protobuf message for a loot pool and for the weighted, deterministic pick among its drops.
 * GetValidDrops keeps the drops that are valid for the user's level. When LootManager marks any of
 * them as forced, it narrows the choice to those. SelectReward then maps a hash of the slot string
 * and the user id onto the summed weights.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContractTemplate]
public class LootPoolDictionaryMessage : ProtobufDictionary<string, LootPoolMessage>
{
}


[Serializable]
[ProtoContract]
public class LootPoolMessage : ProtobufMessage
{
	[ProtoMember(1)]
	public string dropKey;

	[ProtoMember(2, DynamicType = true)]
	public object[] lootDrops;
	

	public ILootDropMessage SelectReward(string hashString)
	{
		List<ILootDropMessage> validLootDrops;
		int totalWeight = GetValidDrops( out validLootDrops );

		// No valid drops, or a total weight of zero or less, gives null.
		if ( validLootDrops.Count <= 0 )
		{
			return null;
		}

		if ( totalWeight <= 0 )
		{
			return null;
		}
		
		// Sorting by id fixes the order in which the weights are walked, so the same hash always
		// lands on the same drop.
		validLootDrops.Sort();
		
		int hashNumber = MathUtils.ComputeHash(hashString, Singleton<UserInfo>.Instance.Id) % totalWeight;

		// Example: with weights 5, 3 and 2 (total 10) and hashNumber 6, 6 is not below 5, so 1
		// remains; 1 is below 3, so the second drop is returned.
		for ( int dropIndex = 0; dropIndex < validLootDrops.Count; dropIndex++)
		{
			ILootDropMessage lootDrop = validLootDrops[dropIndex];
			if ( hashNumber < lootDrop.BaseLootDrop().weight )
			{
				return lootDrop;
			}
			
			hashNumber -= lootDrop.BaseLootDrop().weight;
		}
		
		return null;
	}

	// Return the totalWeight of all active loot drops
	// Out valid loot drops will either be all valid loot drops with forced drops
	//   or all valid loot drops
	public int GetValidDrops(out List<ILootDropMessage> validLootDrops)
	{
		List<ILootDropMessage> forcedValidLootDrops = new List<ILootDropMessage>();
		List<ILootDropMessage> validDrops = new List<ILootDropMessage>();
		int forcedValidLootDropsTotalWeight = 0;
		int validLootDropsTotalWeight = 0;
		
		foreach(ILootDropMessage lootDrop in lootDrops)
		{
			if ( !lootDrop.IsValid() )
			{
				continue;
			}
			
			// This is a forced valid loot
			if ( Singleton<LootManager>.Instance.ShouldForceLootDrop( lootDrop ) )
			{
				forcedValidLootDrops.Add(lootDrop);
				forcedValidLootDropsTotalWeight += lootDrop.BaseLootDrop().weight;
				continue;
			}
			
			// Normal valid loot
			validDrops.Add(lootDrop);
			validLootDropsTotalWeight += lootDrop.BaseLootDrop().weight;
		}
		
		if ( forcedValidLootDrops.Count > 0 )
		{
			validLootDrops = forcedValidLootDrops;
			return forcedValidLootDropsTotalWeight;
		}
		
		validLootDrops = validDrops;
		return validLootDropsTotalWeight;
	}
}
}
