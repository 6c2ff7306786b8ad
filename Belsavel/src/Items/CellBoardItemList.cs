/*
 * Holds the cell-board item model and keeps a two-way map between currency types and the item ids
 * that loot them. The map is rebuilt each time the game context delivers a new Items dictionary.
 * Awake subscribes to the update event and creates both maps, and OnDestroy unsubscribes and
 * empties them. Only LOOT_CASH rewards are mapped, each to CurrencyType.CASH.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Currency;
using Belsavel.Core.GameContext;
using Belsavel.Core;
using System.Collections;

namespace Belsavel.Items
{
	public class CellBoardItemList : BaseItemList<ICellBoardItemMessage, CellBoardItemList>
	{
		/// <summary>
		/// RegisterCurrency fills both maps together, so each currency maps to one item id and that
		/// id maps back to it.
		/// </summary>
		private Dictionary<CurrencyManager.CurrencyType, int> _currencyTypeToItemIdMap;
		private Dictionary<int, CurrencyManager.CurrencyType> _itemIdToCurrencyTypeMap;

		private void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;

			_currencyTypeToItemIdMap = new Dictionary<CurrencyManager.CurrencyType, int>();
			_itemIdToCurrencyTypeMap = new Dictionary<int, CurrencyManager.CurrencyType>();
		}

		protected override void OnDestroy()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			ClearMaps();
		}

		private void ClearMaps()
		{
			_currencyTypeToItemIdMap.Clear();
			_itemIdToCurrencyTypeMap.Clear();
		}

		private void HandleOnGameContextUpdated( Dictionary<string,object> updatedKeys )
		{
			if( updatedKeys.ContainsKey("Items") )
			{
				ItemDictionaryMessage message = (ItemDictionaryMessage)updatedKeys["Items"];
				ConstructCurrencyItemMap( message.data.Values );
			}

		}

		private void ConstructCurrencyItemMap( ICollection items )
		{
			// Clearing first keeps items that are absent from the new dictionary from lingering in
			// the maps.
			ClearMaps();

			foreach (object obj in items)
			{
				ICellBoardItemMessage cellBoardItem = (ICellBoardItemMessage)obj;
				RewardItemMessage rewardMessage = cellBoardItem.CellBoardItem.rewardItem;
				if( rewardMessage == null )
				{
					continue;
				}

				switch( rewardMessage.rewardType )
				{
					case RewardItemMessage.ItemRewardType.ITEM_REWARD_TYPE_LOOT_CASH:
						RegisterCurrency( CurrencyManager.CurrencyType.CASH, cellBoardItem.BaseItem.itemId );
						break;
				}
			}
		}

		private void RegisterCurrency(CurrencyManager.CurrencyType currencyType, int itemId)
		{
			// The first item registered for a currency wins. The order of the dictionary values
			// decides which one that is, and later items for the same currency are ignored.
			if( _currencyTypeToItemIdMap.ContainsKey( currencyType ) )		// already registered
			{
				return;
			}

			if( _itemIdToCurrencyTypeMap.ContainsKey( itemId ) )		// already registered
			{
				return;
			}

			_currencyTypeToItemIdMap.Add(currencyType, itemId);
			_itemIdToCurrencyTypeMap.Add(itemId, currencyType);
		}

		public int GetCurrencyItemId(CurrencyManager.CurrencyType currencyType)
		{
			// Returns 0, the int default, for a currency with no registered item.
			return _currencyTypeToItemIdMap.GetValueOrDefault(currencyType);
		}

		public CurrencyManager.CurrencyType GetCurrencyType(int itemId)
		{
			if( _itemIdToCurrencyTypeMap.ContainsKey(itemId) )
				return _itemIdToCurrencyTypeMap.GetValueOrDefault( itemId );

			return CurrencyManager.CurrencyType.NONE;
		}
	}
}
