using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Currency;

namespace Belsavel.Crafting
{
	/// <summary>
	/// The checks and charges for starting a craft: the player's level, the craft's price and the
	/// parts it takes from storage. An unknown craft id fails every check and changes nothing.
	/// </summary>
	public static class CraftUtils
	{
		public static bool IsLevelHighEnoughForCraft(int craftId)
		{
			ICraftMessage craft = CraftList.Instance.LoadById(craftId);
			if (craft == null) { return false; }

			return UserInfo.Instance.Level >= craft.BaseCraft.minLevel;
		}

		public static bool CanAffordCraft(int craftId)
		{
			ICraftMessage craft = CraftList.Instance.LoadById(craftId);
			if (craft == null) { return false; }

			return CurrencyManager.Instance.CheckIfUserCanAfford(craft.BaseCraft);
		}

		public static bool HasAllPartsForCraft(int craftId)
		{
			ICraftMessage craft = CraftList.Instance.LoadById(craftId);
			if (craft == null) { return false; }

			foreach (CraftPartMessage part in craft.BaseCraft.Parts)
			{
				if (!BoardStorageManager.Instance.HasItem(part.itemId, part.quantity)) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Takes the parts out of storage. Callers check HasAllPartsForCraft first.
		/// </summary>
		public static void ConsumePartsForCraft(int craftId)
		{
			ICraftMessage craft = CraftList.Instance.LoadById(craftId);
			if (craft == null) { return; }

			foreach (CraftPartMessage part in craft.BaseCraft.Parts)
			{
				BoardStorageManager.Instance.UnstoreItem(part.itemId, part.quantity);
			}
		}

		/// <summary>
		/// Spends the craft's price. Callers check CanAffordCraft first.
		/// </summary>
		public static void ChargeForCraft(int craftId)
		{
			ICraftMessage craft = CraftList.Instance.LoadById(craftId);
			if (craft == null) { return; }

			CurrencyManager.Instance.SpendCurrency(craft.BaseCraft);
		}
	}
}
