/*
 * Reward kinds that share the IReward interface. Each one stores an amount or a catalog id from
 * its constructor. Apply passes that value to a player-state singleton, such as the currency
 * manager, user info, energy, or board storage. The display methods supply an icon sprite name, a
 * text and a count for popups. Currency rewards show their amount. Item and unlock rewards look up
 * their id in catalog lists and fall back to an empty string when the lookup returns null.
 */
using System;
using Belsavel.CellBoard;
using Belsavel.Currency;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Energy;
using Belsavel.Events;
using Belsavel.Items;
using SharedConstants = Belsavel.Core.AppConstants.SharedConstants;

namespace Belsavel.Rewards {
	#region Currency

	/// <summary>
	/// Each reward keeps the amount it was given; Apply adds it to the player's state, so calling
	/// it twice grants it twice.
	/// </summary>
	public class CashReward : IReward {
		private int _cash;

		/// <summary>
		/// The amount is stored as given and is not validated, so zero or a negative value reaches
		/// AddCurrency unchanged when Apply runs.
		/// </summary>
		public CashReward( int cash ) {
			_cash = cash;
		}

		public void Apply() {
			// The amount is routed to the CASH currency type. The sibling currency rewards differ
			// only in the CurrencyType they pass and the icons they return.
			CurrencyManager.Instance.AddCurrency(_cash, CurrencyManager.CurrencyType.CASH);
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconCash;
		}

		public string DisplayInteractiveSpriteName() {
			return SharedConstants.Instance.InteractiveRewardIconCash;
		}

		public string DisplayText() {
			// The text is just the number with default formatting, for example 250 becomes "250",
			// with no label. The icon alone tells the player which currency it is.
			return string.Format("{0}",_cash);
		}

		public int Count() {
			return _cash;
		}
	}

	/// <summary>
	/// This follows the same pattern as CashReward, but targets CASH2 and uses its own quest and
	/// interactive icons.
	/// </summary>
	public class Cash2Reward : IReward {
		private int _cash2;

		public Cash2Reward( int cash2 ) {
			_cash2 = cash2;
		}

		public void Apply() {
			CurrencyManager.Instance.AddCurrency(_cash2, CurrencyManager.CurrencyType.CASH2);
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconCash2;
		}

		public string DisplayInteractiveSpriteName() {
			return SharedConstants.Instance.InteractiveRewardIconCash2;
		}

		public string DisplayText() {
			return string.Format("{0}",_cash2);
		}

		public int Count() {
			return _cash2;
		}
	}

	public class ExperienceReward : IReward {
		private int _exp;

		public ExperienceReward( int exp ) {
			_exp = exp;
		}

		public void Apply() {
			// Experience skips CurrencyManager and is written straight onto the UserInfo property.
			// The compound assignment reads the current value and writes back the sum, so 100 plus
			// 40 sets 140.
			UserInfo.Instance.Experience += _exp;
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconExp;
		}

		public string DisplayInteractiveSpriteName() {
			return SharedConstants.Instance.InteractiveRewardIconExp;
		}

		public string DisplayText() {
			return string.Format("{0}",_exp);
		}

		public int Count() {
			return _exp;
		}
	}

	public class FavorReward : IReward {
		private int _favor;

		public FavorReward( int favor ) {
			_favor = favor;
		}

		public void Apply() {
			// Favor is stored as the FAVORPOINTS currency type.
			CurrencyManager.Instance.AddCurrency(_favor, CurrencyManager.CurrencyType.FAVORPOINTS);
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconFavor;
		}

		public string DisplayInteractiveSpriteName() {
			return SharedConstants.Instance.InteractiveRewardIconFavor;
		}

		public string DisplayText() {
			return string.Format("{0}" ,_favor);
		}

		public int Count() {
			return _favor;
		}
	}

	public class FoodReward : IReward {
		private int _food;

		public FoodReward( int food ) {
			_food = food;
		}

		public void Apply() {
			// Food goes through CurrencyManager under the FOOD type.
			CurrencyManager.Instance.AddCurrency(_food, CurrencyManager.CurrencyType.FOOD);
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconFood;
		}

		/// <summary>
		/// Food, stars, energy and the unlock rewards have no separate interactive icon and reuse
		/// the quest icon.
		/// </summary>
		public string DisplayInteractiveSpriteName() {
			return DisplaySpriteName();
		}

		public string DisplayText() {
			return string.Format("{0}",_food);
		}

		public int Count() {
			return _food;
		}
	}

	/// <summary>
	/// Building this reward is allowed, but applying it throws, so it breaks when collected from a
	/// bubble.
	/// </summary>
	public class StarsReward : IReward {
		public StarsReward( int stars ) {
			_stars = stars;
		}

		public void Apply() {
			throw new NotImplementedException("StarsReward#Apply is not implemented");
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconStars;
		}

		public string DisplayInteractiveSpriteName() {
			return DisplaySpriteName();
		}

		public string DisplayText() {
			return string.Format("{0}",_stars);
		}

		public int Count() {
			return _stars;
		}

		private int _stars;
	}

	public class EnergyReward : IReward {
		public EnergyReward( int energy ) {
			_energy = energy;
		}

		public void Apply() {
			// Energy is added with the second argument set to true.
			EnergyManager.Instance.AddToEnergy(_energy, true);
		}

		public string DisplaySpriteName() {
			return SharedConstants.Instance.QuestRewardIconEnergy;
		}

		public string DisplayInteractiveSpriteName() {
			return DisplaySpriteName();
		}

		public string DisplayText() {
			return string.Format("{0}",_energy);
		}

		public int Count() {
			return _energy;
		}

		private int _energy;
	}

	#endregion

	#region StorageItems

	public class ItemReward : IReward {
		/// <summary>
		/// A single item, applied to storage with the capacity check on.
		/// </summary>
		public ItemReward( int itemId) : this(itemId, 1, true, true) {
		}

		/// <summary>
		/// The quantity is not checked. Passing applyItemReward false builds a reward that can
		/// still be shown and counted but grants nothing. checkStorageCapacity is forwarded
		/// unchanged to StoreBoardItem.
		/// </summary>
		public ItemReward( int itemId, int quantity, bool applyItemReward = true, bool checkStorageCapacity = true) {
			_itemId = itemId;
			_itemQuantity = quantity;
			_applyItemReward = applyItemReward;
			_checkStorageCapacity = checkStorageCapacity;
		}

		/// <summary>
		/// When applyItemReward is false this does nothing, and neither storage nor the event
		/// changes.
		/// </summary>
		public void Apply() {
			if (_applyItemReward) {
				// The item is handed to storage first, and the GainItemEvent is broadcast after
				// that call with the same id and quantity.
				BoardStorageManager.Instance.StoreBoardItem(_itemId, _itemQuantity, _checkStorageCapacity);
                
                // broadcast event for receiving items
                EventManager.BroadcastEvent(new GainItemEvent(_itemId, _itemQuantity));
			}
		}

		public string DisplaySpriteName() {
			// Icons come from the board item list, keyed by the same id used for storage.
			ICellBoardItemMessage cellBoardItem = CellBoardItemList.Instance.LoadById(_itemId);

			if (cellBoardItem != null)
				return cellBoardItem.CellBoardItem.thumbnail;

			return string.Empty;
		}

		public string DisplayInteractiveSpriteName() {
			var cellBoardItem = CellBoardItemList.Instance.LoadById(_itemId);
			if (cellBoardItem != null) {
                // Falls back to the regular thumbnail when there is no interactive thumbnail.
                if (cellBoardItem.CellBoardItem.interactiveThumbnail != null) {
                    return cellBoardItem.CellBoardItem.interactiveThumbnail;
                }
                // This path runs a second lookup of the same id through DisplaySpriteName, which
                // returns the regular thumbnail.
                return DisplaySpriteName();
			}
			return string.Empty;
		}

		public string DisplayText() {
			// For example, an item named "Apple" with quantity 3 displays as "Apple: 3".
			IItemMessage item = ItemList.Instance.LoadById(_itemId);

			// The text uses the name from the item list, while the icons come from the board item
			// list; when an id is missing from either list, the matching result is an empty
			// string.
			if (item != null)
				return string.Format("{0}: {1}", item.BaseItem.name, _itemQuantity);

			return string.Empty;
		}

		public int Count() {
			return _itemQuantity;
		}

		private int _itemId;
		private int _itemQuantity;
		private bool _applyItemReward;
		private bool _checkStorageCapacity;
	}
	#endregion

	#region Unlockables

	public class UnlockItemReward : IReward {
		public UnlockItemReward(int itemId) {
			_itemId = itemId;
		}

		/// <summary>
		/// An id that is not found is skipped silently, and nothing is unlocked.
		/// </summary>
		public void Apply() {
			var item = ItemList.Instance.LoadById(_itemId);
			if (item != null) {
				// The item is unlocked through its ItemKey from the item list, not its numeric id.
				// Craft and expansion rewards call the same UnlockItem method with their own keys.
				UserInfo.Instance.UnlockItem(item.BaseItem.ItemKey);
			}
		}

		public string DisplaySpriteName() {
			ICellBoardItemMessage cellBoardItem = CellBoardItemList.Instance.LoadById(_itemId);

			if (cellBoardItem != null) {
				return cellBoardItem.CellBoardItem.thumbnail;
			}

			return string.Empty;
		}

		public string DisplayInteractiveSpriteName() {
			return DisplaySpriteName();
		}

		public string DisplayText() {
			IItemMessage item = ItemList.Instance.LoadById(_itemId);
			if (item != null) {
				return string.Format("{0}", item.BaseItem.name);
			}
			return string.Empty;
		}

		public int Count() {
			// Unlock rewards always report a count of 1, whatever the id.
			return 1;
		}

		private int _itemId;
	}

	public class UnlockCraftReward : IReward {
		public UnlockCraftReward(int craftId) {
			_craftId = craftId;
		}

		public void Apply() {
			// A craft id that CraftList does not find is skipped without unlocking anything, in
			// the same way as the item unlock.
			ICraftMessage craft = CraftList.Instance.LoadById(_craftId);
			if (craft != null) {
				UserInfo.Instance.UnlockItem(craft.BaseCraft.CraftKey);
			}
		}

		public string DisplaySpriteName() {
			ICraftMessage craft = CraftList.Instance.LoadById(_craftId);
			if (craft == null) {
				return string.Empty;
			}
			// The icon is that of the craft's product item. For example, a craft whose product has
			// itemId 12 shows item 12's board thumbnail. If either the craft or the board item
			// lookup fails, the result is an empty string.
			int resultantItemId = craft.BaseCraft.product.itemId;

			ICellBoardItemMessage cellBoardItem = CellBoardItemList.Instance.LoadById(resultantItemId);

			if (cellBoardItem != null) {
				return cellBoardItem.CellBoardItem.thumbnail;
			}

			return string.Empty;
		}

		public string DisplayInteractiveSpriteName() {
			return DisplaySpriteName();
		}


		/// <summary>
		/// The text is the craft's own name, not the name of its product item.
		/// </summary>
		public string DisplayText() {
			ICraftMessage craft = CraftList.Instance.LoadById(_craftId);
			if (craft != null)
				return string.Format("{0}", craft.BaseCraft.name);

			return string.Empty;
		}

		public int Count() {
			return 1;
		}

		private int _craftId;
	}

	public class UnlockExpansionReward : IReward {
		public UnlockExpansionReward(int expansionId) {
			_expansionId = expansionId;
		}

		public void Apply() {
			// Expansions are looked up through SharedExpansionList.GetExpansionById rather than a
			// LoadById call. A null result unlocks nothing.
			IExpansionMessage expansion = SharedExpansionList.Instance.GetExpansionById(_expansionId);

			if (expansion != null) {
				UserInfo.Instance.UnlockItem(expansion.BaseExpansion.ExpansionKey);
			}
		}

		public string DisplaySpriteName() {
			// Every expansion reward shows the same fixed icon, since no per-expansion lookup is
			// made for display.
			return SharedConstants.Instance.QuestRewardIconExpansion;
		}

		public string DisplayInteractiveSpriteName() {
			return DisplaySpriteName();
		}


		public string DisplayText() {
			// Shows the numeric id, not a name.
			return string.Format("{0}", _expansionId);
		}

		public int Count() {
			return 1;
		}

		int _expansionId;
	}

	#endregion
}
