// Stand-in for Prime31's GooglePurchase (global namespace), a finished Google Play purchase as
// CurrencyShop/StoreProduct.cs and Shop/StoreMessages.cs (GooglePlayTransactionMessage) read it.
public class GooglePurchase
{
	public string productId { get; set; }
	public string originalJson { get; set; }
	public string signature { get; set; }
}
