/*
 * Converts a needed quantity of a given currency type into three things: a favor cost, a reward
 * amount, and the list of items to purchase.
 */
using System.Collections.Generic;
using Belsavel.Items;

namespace Belsavel.Currency
{
	public interface ICurrencyPackageConverter
	{
		int FavorCostForCurrency (int quantityNeeded, CurrencyManager.CurrencyType currencyType);
		int RewardAmountForCurrency (int quantityNeeded, CurrencyManager.CurrencyType currencyType);
		IEnumerable<ItemMessage> PurchaseListForCurrency (int quantityNeeded, CurrencyManager.CurrencyType currencyType);
	}
}
