// Stand-in for Prime31's GoogleSkuInfo (global namespace), a product listing of Google Play as
// GoogleIABManager.queryInventorySucceededEvent hands it to Shop/Internal/IAP.cs.
public class GoogleSkuInfo
{
	public string productId { get; set; }
	/// <summary>
	/// The price as the store shows it, with its currency sign.
	/// </summary>
	public string price { get; set; }
	public long priceAmountMicros { get; set; }
	public string priceCurrencyCode { get; set; }
	public string description { get; set; }
}
