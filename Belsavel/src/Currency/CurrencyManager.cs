using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Items;

namespace Belsavel.Currency
{
	/// <summary>
	/// The player's soft currencies. Balances live in the user info from the game context and are
	/// changed here locally only; the callers send the change event that tells the server. Food has
	/// no balance in the user info, so it reads as 0 and cannot be added or spent.
	/// </summary>
	public class CurrencyManager : Singleton<CurrencyManager>, ICurrencyPackageConverter
	{
		public enum CurrencyType
		{
			NONE,
			CASH,
			CASH2,
			FAVORPOINTS,
			FOOD
		}

		/// <summary>
		/// Null until the user info has arrived.
		/// </summary>
		private UserInfoMessage UserInfoData
		{
			get
			{
				UserInfo userInfo = Singleton<UserInfo>.Instance;
				return userInfo.IsAvailable() ? userInfo.Data.UserInfo : null;
			}
		}

		public int CurrencyAmount(CurrencyType currencyType)
		{
			UserInfoMessage userInfo = UserInfoData;
			if (userInfo == null)
			{
				return 0;
			}

			switch (currencyType)
			{
				case CurrencyType.CASH:
					return userInfo.cash;
				case CurrencyType.CASH2:
					return userInfo.cash2;
				case CurrencyType.FAVORPOINTS:
					return userInfo.favorAmount;
			}
			return 0;
		}

		/// <summary>
		/// An amount of zero or less is always affordable.
		/// </summary>
		public bool CheckIfUserCanAfford(int amount, CurrencyType currencyType)
		{
			if (amount <= 0)
			{
				return true;
			}
			return CurrencyAmount(currencyType) >= amount;
		}

		public bool CheckIfUserCanAfford(ICurrencyPurchasable purchasable)
		{
			return CheckIfUserCanAfford(purchasable.GetCurrencyCost(), purchasable.GetCurrencyType());
		}

		/// <summary>
		/// Spends nothing and returns false when the balance does not cover the amount.
		/// </summary>
		public bool SpendCurrency(int amount, CurrencyType currencyType)
		{
			if (!CheckIfUserCanAfford(amount, currencyType))
			{
				return false;
			}
			if (amount > 0)
			{
				AddCurrency(-amount, currencyType);
			}
			return true;
		}

		public bool SpendCurrency(ICurrencyPurchasable purchasable)
		{
			return SpendCurrency(purchasable.GetCurrencyCost(), purchasable.GetCurrencyType());
		}

		public void AddCurrency(int amount, CurrencyType currencyType)
		{
			UserInfoMessage userInfo = UserInfoData;
			if (userInfo == null)
			{
				Debug.LogWarning("CurrencyManager: no user info, " + amount + " " + currencyType + " not added");
				return;
			}

			switch (currencyType)
			{
				case CurrencyType.CASH:
					userInfo.cash += amount;
					break;
				case CurrencyType.CASH2:
					userInfo.cash2 += amount;
					break;
				case CurrencyType.FAVORPOINTS:
					userInfo.favorAmount += amount;
					break;
				default:
					Debug.LogWarning("CurrencyManager: the user info holds no " + currencyType + ", " + amount + " not added");
					break;
			}
		}

		#region ICurrencyPackageConverter

		/// <summary>
		/// A shortfall is covered by whole currency items (the board item whose reward is that
		/// currency, see CellBoardItemList.GetCurrencyItemId), each worth its rewardValue; for
		/// example 25 cash short with items worth 10 needs 3 items.
		/// </summary>
		private int CurrencyItemCount(int quantityNeeded, CurrencyType currencyType, out ICellBoardItemMessage currencyItem)
		{
			currencyItem = null;
			if (quantityNeeded <= 0)
			{
				return 0;
			}

			int itemId = CellBoardItemList.Instance.GetCurrencyItemId(currencyType);
			currencyItem = itemId > 0 ? CellBoardItemList.Instance.LoadById(itemId) : null;
			if (currencyItem == null || currencyItem.CellBoardItem.rewardItem == null || currencyItem.CellBoardItem.rewardItem.rewardValue <= 0)
			{
				currencyItem = null;
				return 0;
			}

			int valuePerItem = currencyItem.CellBoardItem.rewardItem.rewardValue;
			return (quantityNeeded + valuePerItem - 1) / valuePerItem;
		}

		public int FavorCostForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			ICellBoardItemMessage currencyItem;
			int count = CurrencyItemCount(quantityNeeded, currencyType, out currencyItem);
			if (currencyItem == null)
			{
				return 0;
			}
			return count * currencyItem.CellBoardItem.favorCost;
		}

		public int RewardAmountForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			ICellBoardItemMessage currencyItem;
			int count = CurrencyItemCount(quantityNeeded, currencyType, out currencyItem);
			if (currencyItem == null)
			{
				return 0;
			}
			return count * currencyItem.CellBoardItem.rewardItem.rewardValue;
		}

		public IEnumerable<ItemMessage> PurchaseListForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			List<ItemMessage> itemList = new List<ItemMessage>();
			ICellBoardItemMessage currencyItem;
			int count = CurrencyItemCount(quantityNeeded, currencyType, out currencyItem);
			if (currencyItem != null && count > 0)
			{
				itemList.Add(new ItemMessage(currencyItem.BaseItem.itemId, count));
			}
			return itemList;
		}

		#endregion
	}
}
