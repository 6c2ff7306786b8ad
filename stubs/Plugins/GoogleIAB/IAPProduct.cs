// Stand-in for Prime31's IAPProduct (global namespace), a store listing as CurrencyShop/StoreProduct.cs and
// PackageStoreManager.cs read it (List<IAPProduct> from a product-data request).
public class IAPProduct
{
	public string productId { get; set; }
	public string price { get; set; }
	public string formattedPrice { get; set; }
	public string description { get; set; }
	public string currencyCode { get; set; }
}
