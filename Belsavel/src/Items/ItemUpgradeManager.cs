/*
 * Singleton that turns the flat item dictionary into upgrade chains, where an item with a positive
 * requirementItemId is the next level of the item with that id. ConstructMapWithItems builds the
 * chains in Awake from CellBoardItemList, which must already have data, and again on every Items
 * update. _upgradeMap links an item forward to its next level, and _itemToBaseMap links each
 * upgraded item back to its previous one along with its chain position. The public queries walk
 * these two maps forward or backward.
 */
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core.GameContext;
using Belsavel.Core;

namespace Belsavel.Items
{
	public class ItemUpgradeManager: Singleton<ItemUpgradeManager>
	{

		/// <summary>
		/// Keyed by the required lower-level item id, so an item has at most one direct upgrade;
		/// Dictionary.Add throws if two items name the same requirement.
		/// </summary>
		private Dictionary<int, ICellBoardItemMessage> _upgradeMap;
		/// <summary>
		/// Holds only upgraded items that were reached from a base item, and base items have no
		/// entry here.
		/// </summary>
		private Dictionary<int, ItemUpgradeInfo> _itemToBaseMap;

		void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
			ConstructMapWithItems( CellBoardItemList.Instance.Items );
		}

		protected override void OnDestroy()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			Clear();

			base.OnDestroy();
		}

		private void Clear()
		{
			if( _upgradeMap != null )
			{
				_upgradeMap.Clear();
				_upgradeMap = null;
			}

			if( _itemToBaseMap != null )
			{
				_itemToBaseMap.Clear();
				_itemToBaseMap = null;
			}
		}

		private void ConstructMapWithItems( ICollection items )
		{
			Clear();

			_upgradeMap = new Dictionary<int, ICellBoardItemMessage>();
			_itemToBaseMap = new Dictionary<int, ItemUpgradeInfo>();

			List<ICellBoardItemMessage> baseLevelItems = new List<ICellBoardItemMessage>();
			foreach (object obj in items)
			{
				ICellBoardItemMessage cellBoardItem = (ICellBoardItemMessage)obj;
				if( cellBoardItem.CellBoardItem.requirementItemId > 0 )		// Not base Item
				{
					_upgradeMap.Add( cellBoardItem.CellBoardItem.requirementItemId, cellBoardItem );
				}
				else
				{
					baseLevelItems.Add(cellBoardItem);
				}
			}

			foreach (ICellBoardItemMessage baseItem in baseLevelItems)
			{
				// level is the previous item's position in the chain. For chain A→B→C this stores
				// B as (A, 1) and C as (B, 2).
				int level = 1;
				int currentItemId = baseItem.BaseItem.itemId;
				ICellBoardItemMessage previousItem = baseItem;

				ICellBoardItemMessage nextItem = _upgradeMap.GetValueOrDefault<int, ICellBoardItemMessage>( currentItemId );
				while(  nextItem != null )
				{
					int nextItemId = nextItem.BaseItem.itemId;
					ItemUpgradeInfo info = new ItemUpgradeInfo();
					info.previousItem = previousItem;
					info.level = level;

					_itemToBaseMap.Add( nextItemId, info );

					// Set up for next iteration
					level += 1;
					previousItem = nextItem;
					currentItemId = nextItemId;
					nextItem = _upgradeMap.GetValueOrDefault<int, ICellBoardItemMessage>( currentItemId );
				}
			}
		}

		private void HandleOnGameContextUpdated( Dictionary<string,object> updatedKeys )
		{
			if( updatedKeys.ContainsKey("Items") )
			{
				ItemDictionaryMessage message = (ItemDictionaryMessage)updatedKeys["Items"];
				ConstructMapWithItems( message.data.Values );
			}
			
		}

		private int PreviousLevelItemLevel(int itemId)
		{
			ItemUpgradeInfo info = _itemToBaseMap.GetValueOrDefault<int, ItemUpgradeInfo>( itemId );

			if( info != null )
			{
				return info.level;
			}

			return 0;
		}

		public ICellBoardItemMessage NextLevelItem( int itemId )
		{
			return _upgradeMap.GetValueOrDefault<int, ICellBoardItemMessage>( itemId );
		}

		public ICellBoardItemMessage PreviousLevelItem( int itemId )
		{
			ItemUpgradeInfo info = _itemToBaseMap.GetValueOrDefault<int, ItemUpgradeInfo>( itemId );

			if( info != null )
			{
				return info.previousItem;
			}

			return null;
		}

		public int PreviousLevelItemId( int itemId )
		{
			ICellBoardItemMessage previousItem = PreviousLevelItem( itemId );
			if( previousItem != null ) {
				return previousItem.BaseItem.itemId;
			}

			return 0;
		}

		public ICellBoardItemMessage BaseItem( int itemId )
		{
			ItemUpgradeInfo info = _itemToBaseMap.GetValueOrDefault<int, ItemUpgradeInfo>( itemId );
			// Starts from the item itself, so a base item with no info entry comes back unchanged.
			// The loop then follows previousItem links down the chain, for example C to B to A.
			ICellBoardItemMessage baseItem = CellBoardItemList.Instance.LoadById( itemId );

			// if item is already base tier...no info for it.
			while( info != null )
			{
				baseItem = info.previousItem;
				info = _itemToBaseMap.GetValueOrDefault<int, ItemUpgradeInfo>( baseItem.BaseItem.itemId );
			}

			return baseItem;
		}

		public bool IsBaseItem( int itemId )
		{
			// Also false for unknown nonzero ids, because BaseItem then returns null and
			// BaseItemId returns 0.
			return BaseItemId( itemId ) == itemId;
		}

		public int BaseItemId(int itemId)
		{
			ICellBoardItemMessage baseItem = BaseItem( itemId );
			if( baseItem != null )
			{
				return baseItem.BaseItem.itemId;
			}
			return 0;
		}

		public int ItemLevel(int itemId)
		{
			// Items without an entry, whether base or unknown, get level 1. In chain A→B→C, C gets
			// 2 + 1 = 3.
			return PreviousLevelItemLevel( itemId ) + 1;
		}

		public int TotalUpgradeLevels( int itemId )
		{
			// Walks to the top of the chain and reports its level, so A, B and C in A→B→C all
			// return 3.
			ICellBoardItemMessage nextLevelItem = NextLevelItem( itemId );
			while( nextLevelItem != null ) {
				itemId = nextLevelItem.BaseItem.itemId;
				nextLevelItem = NextLevelItem( itemId );
			}
			return ItemLevel( itemId );
		}

		public class ItemUpgradeInfo {
			public ICellBoardItemMessage previousItem;
			public int level;
		}
	}
}
