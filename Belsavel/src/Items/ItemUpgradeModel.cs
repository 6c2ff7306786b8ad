/*
 * Describes the upgrade of one item. It holds the next-level item from ItemUpgradeManager and the
 * ConstructablePartList that upgrade requires, built once in the constructor from that item's
 * parts plus a cash part when its cost is positive. The properties report availability and cost
 * through the part list. BuyAllParts pays favor points for everything still needed and raises
 * UpgradeModelChanged.
 */
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using UnityEngine;

namespace Belsavel.Items
{
	public class ItemUpgradeModel
	{
		[SerializeField]
		protected ICellBoardItemMessage _upgradedInventoryItem;

		public delegate void UpgradeModelCallback(ItemUpgradeModel sender);
		public event UpgradeModelCallback UpgradeModelChanged = (ItemUpgradeModel sender) => {};

		private int _cellId;
		private ConstructablePartList _partsForUpgrade;

		/// <summary>
		/// With no next level, the part list stays empty and HasUpgrade is false.
		/// </summary>
		public ItemUpgradeModel(int itemId)
		{
			_upgradedInventoryItem = Singleton<ItemUpgradeManager>.Instance.NextLevelItem(itemId);

			_partsForUpgrade = new ConstructablePartList();
			if ( _upgradedInventoryItem != null )
			{
				_partsForUpgrade.AppendParts(_upgradedInventoryItem.CellBoardItem.Parts);

				if( _upgradedInventoryItem.CellBoardItem.cost > 0 )
				{
					_partsForUpgrade.AppendCurrencyPart(CurrencyManager.CurrencyType.CASH, _upgradedInventoryItem.CellBoardItem.cost);
				}
			}
		}

		public ICellBoardItemMessage UpgradedItem { get { return _upgradedInventoryItem; } }
		public bool HasUpgrade { get {return UpgradedItem != null; } }
		public bool IsUpgradeUnlocked { get { return _upgradedInventoryItem != null && PartsForUpgrade.AllPartsUnlocked && _upgradedInventoryItem.IsUnlocked; } }
		public int UpgradeUnlockLevel
		{
			get
			{
				if( _upgradedInventoryItem != null )
				{
					return _upgradedInventoryItem.CellBoardItem.minLevel;
				}
				// int.MaxValue means no upgrade, so a check of the form level >=
				// UpgradeUnlockLevel fails when there is nothing to upgrade to.
				return int.MaxValue;
			}
		}
		public bool NeedsParts	{ get { return PartsForUpgrade.NeedsParts; } }
		public int BuyAllCost		{ get { return PartsForUpgrade.BuyAllCost; } }

		public ConstructablePartList PartsForUpgrade { get { return _partsForUpgrade; } }

		public bool BuyAllParts()
		{
			int cost = BuyAllCost;
			// Affordability is checked before any change, so a failed check leaves parts, currency
			// and events untouched.
			if( !CurrencyManager.Instance.CheckIfUserCanAfford( cost, CurrencyManager.CurrencyType.FAVORPOINTS ) )
			{
				return false;
			}

			BuyAllItemsChangeEventMessage message = PartsForUpgrade.CreateBuyAllItemsChangeEventMessage( BuyAllItemsChangeEventSource.UPGRADE );
			ChangeEventController.Instance.AddChangeEvent( message );

			PartsForUpgrade.GrantAll();
			CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
			UpgradeModelChanged(this);
			return true;
		}

		public bool UseAllParts()
		{
			return PartsForUpgrade.SpendAll();
		}
	}
}
