/*
 * Picks loot deterministically for the current user and then applies the rewards. Each loot entry
 * draws one drop per loot pool through LootPoolMessage.SelectReward, following key rewards into
 * further pools. Every kept pick updates the per-drop roll counters in UserLootTrackingList, and
 * ShouldForceLootDrop reads those counters back while pools filter their drops.
 * GiveRewardsForLootDrops hands each reward to the handler built in Awake and counts the drop ids.
 */
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[Serializable]
	public class LootManager : Singleton<LootManager>
	{
		public ILootDropHandler lootDropHandler;
		
		[TypeReferences.ClassImplements(typeof(ILootDropHandler))]
		public TypeReferences.ClassTypeReference lootDropHandlerType;

		public void Awake()
		{
			// Awake must run before GiveRewardsForLootDrops, which dereferences this handler. The
			// configured type needs a public parameterless constructor.
			lootDropHandler = (ILootDropHandler)Activator.CreateInstance(lootDropHandlerType.Type);
		}
		
		/// <summary>
		/// Example: drops with ids 7, 7 and 9 give the map {7: 2, 9: 1}, and each of the three
		/// rewards is applied separately at the same position.
		/// </summary>
		public Dictionary<int, int> GiveRewardsForLootDrops( List<ILootDropMessage> lootDrops, Vector3 position )
		{
			Dictionary<int, int> lootDropIdToCountMap = new Dictionary<int, int>();
			foreach ( ILootDropMessage lootDrop in lootDrops )
			{
				// Count drops per id
				int lootDropId = lootDrop.BaseLootDrop().id;
				int lootDropCount = 1;
				if ( lootDropIdToCountMap.ContainsKey(lootDropId) )
				{
					lootDropCount += lootDropIdToCountMap[lootDropId];
				}
				lootDropIdToCountMap[lootDropId] = lootDropCount;
				
				// Award Rewards
				ILootDropRewardMessage reward = lootDrop.GetLootDropReward();
				if ( reward != null )
				{
					lootDropHandler.ApplyReward( reward.getReward(), position);
				}
			}
			return lootDropIdToCountMap;
		}
		
		public void SelectLootForLootEntries(List<string> lootEntryKeys, string hashStringPrefix, List<ILootDropMessage> outLootDrops)
		{
			List<string> sortedLootEntryKeys = lootEntryKeys;
			// This sorts the caller's own list, because the assignment copies the reference and
			// not the list. Sorting makes each key's slot index, and so its hash string,
			// independent of the input order.
			sortedLootEntryKeys.Sort();
			
			int slotIndex = 0;
			foreach(string lootEntryKey in sortedLootEntryKeys)
			{
				// With the prefix "p", the sorted keys get "p0", "p1" and so on.
				string slotHashString = hashStringPrefix + slotIndex;
				slotIndex++;
				
				SelectLootForLootEntry(lootEntryKey, slotHashString, outLootDrops);
			}
		}
		
		public void SelectLootForLootEntry( string lootEntryKey, string hashStringPrefix, List<ILootDropMessage> outLootDrops)
		{
			LootEntryMessage lootEntry = Singleton<LootEntryList>.Instance.LoadByEntryKey( lootEntryKey );
			if ( lootEntry == null )
			{
				return;
			}
			
			int userLevel = Singleton<UserInfo>.Instance.Level;
			if ( userLevel < lootEntry.minLevel )
			{
				// Not valid for this user
				return;
			}
			else if ( lootEntry.maxLevel > 0 && userLevel > lootEntry.maxLevel )
			{
				// Not valid for this user
				return;
			}
			
			// The keys are copied before sorting, so the stored entry keeps its own order.
			List<string> sortedLootPoolKeys = new List<string>(lootEntry.lootPoolKeys);
			sortedLootPoolKeys.Sort();
			
			int slotIndex = 0;
			foreach( string lootPoolKey in sortedLootPoolKeys )
			{
				// Pool slots extend the entry's string: entry "p0" hashes its pools with "p00",
				// "p01" and so on.
				string slotHashString = hashStringPrefix + slotIndex;
				slotIndex++;
				
				List<string> lootPoolDropKeys = new List<string>();
				
				LootPoolMessage lootPool = Singleton<LootPoolList>.Instance.LoadByDropKey( lootPoolKey );
				if ( lootPool == null )
				{
					continue;
				}

				// Select a lootDrop from the pool
				ILootDropMessage selectedLootDrop = lootPool.SelectReward(slotHashString);
				if ( selectedLootDrop == null )
				{
					continue;
				}

				// see if this is a lookup to another drop
				bool foundCycle = false;
				ILootDropRewardMessage rewardMessage = selectedLootDrop.GetLootDropReward();
				// A key reward redirects to another pool. Each hop records the pool just left and
				// appends the new pool's dropKey to the hash string, so the next pick differs. The
				// loop stops on a missing pool, a repeated pool or an empty selection.
				while ( rewardMessage != null && rewardMessage is LootDropKeyRewardMessage )
				{
					lootPoolDropKeys.Add( lootPool.dropKey );
					LootDropKeyRewardMessage keyReward = (LootDropKeyRewardMessage)rewardMessage;
					lootPool = Singleton<LootPoolList>.Instance.LoadByDropKey( keyReward.dropKey );
					if ( lootPool == null )
					{
						// error no reward found
						rewardMessage = null;
					}
					else
					{
						slotHashString += lootPool.dropKey;

						if ( lootPoolDropKeys.Contains(lootPool.dropKey) )
						{
							foundCycle = true;
							rewardMessage = null;
						}
						else
						{
							selectedLootDrop = lootPool.SelectReward(slotHashString);
							if ( selectedLootDrop == null )
							{
								rewardMessage = null;
							}
							else
							{
								rewardMessage = selectedLootDrop.GetLootDropReward();
							}
						}
					}
				}
				
				// Only the drop from the last pool in the chain is kept, and only that pool's roll
				// counters change. A cycle, a missing pool or an empty pick adds nothing for this
				// slot.
				if ( !foundCycle && lootPool != null && selectedLootDrop != null )
				{
					UpdateNumRollsAfterLootPoolDrop(lootPool, selectedLootDrop.BaseLootDrop().id);
					outLootDrops.Add( selectedLootDrop );
				}
			}
		}

		public bool ShouldForceLootDrop( ILootDropMessage lootDrop )
		{
			BaseLootDropMessage baseLootDrop = lootDrop.BaseLootDrop();
			// A maxRolls of 0 or less means the drop is never forced.
			if ( baseLootDrop.maxRolls <= 0 )
			{
				return false;
			}
			
			if ( !Singleton<UserLootTrackingList>.Instance.ContainsDropId(baseLootDrop.id) )
			{
				return false;
			}
			
			UserLootTrackingMessage userLootTrackingMessage = Singleton<UserLootTrackingList>.Instance.LoadByDropId(baseLootDrop.id);
			if ( userLootTrackingMessage == null )
			{
				return false;
			}
			
			// Example: with maxRolls 4, the drop is forced once numRolled reaches 3, which happens
			// after three picks from its pool that chose other drops.
			return userLootTrackingMessage.numRolled >= (baseLootDrop.maxRolls - 1);
		}

		public void UpdateNumRollsAfterLootPoolDrop( LootPoolMessage lootPool, int lootDropId )
		{
			// Iterate over all drops
			foreach( ILootDropMessage lootDrop in lootPool.lootDrops )
			{
				// Only drops with max rolls > 0 needs to be considered
				if ( lootDrop.BaseLootDrop().maxRolls > 0 && lootDrop.IsValid() )
				{
					BaseLootDropMessage baseLootMessage = lootDrop.BaseLootDrop();
					UserLootTrackingMessage userLootTrackingMessage = Singleton<UserLootTrackingList>.Instance.LoadByDropId(baseLootMessage.id);
					if ( userLootTrackingMessage == null )
					{
						userLootTrackingMessage = new UserLootTrackingMessage(baseLootMessage.id, 0);
					}
				
					// If this is the dropped loot then reset its numRolled to 0
					//  else increment it
					if ( baseLootMessage.id == lootDropId )
					{
						userLootTrackingMessage.numRolled = 0;
					}
					else
					{
						++userLootTrackingMessage.numRolled;
					}
				
					Singleton<UserLootTrackingList>.Instance.UpdateOrAddUserLootTracking( userLootTrackingMessage );
				}
			}
		}
	}
}
