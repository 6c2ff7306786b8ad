/*
 * Something bought with currency reports which currency type it costs and how much.
 */
namespace Belsavel.Currency
{
	public interface ICurrencyPurchasable
	{
		CurrencyManager.CurrencyType GetCurrencyType ();
		int GetCurrencyCost ();
	}
}
