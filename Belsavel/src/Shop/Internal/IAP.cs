using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Belsavel.Shop.Internal
{
	/// <summary>
	/// One front for the platforms' billing, as IAPAdapter calls it: product data and consumable
	/// purchases. Only Google Play billing is linked (GoogleIAB). A consumable is consumed as soon as
	/// it is bought, so that it can be bought again; IAPAdapter hears the outcome through
	/// GoogleIABManager (consumePurchaseSucceededEvent, purchaseFailedEvent, consumePurchaseFailedEvent).
	/// </summary>
	public static class IAP
	{
		/// <summary>
		/// Each platform has its own product ids; Android uses androidProductIdentifiers. The
		/// handler gets the listings the store returned (price as a plain number, formattedPrice as
		/// the store shows it), or null when the query failed.
		/// </summary>
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidProductIdentifiers, Action<List<IAPProduct>> completionHandler)
		{
			Action<List<GooglePurchase>, List<GoogleSkuInfo>> succeeded = null;
			Action<string> failed = null;
			succeeded = (purchases, skus) => {
				GoogleIABManager.queryInventorySucceededEvent -= succeeded;
				GoogleIABManager.queryInventoryFailedEvent -= failed;
				var products = new List<IAPProduct>();
				foreach (GoogleSkuInfo sku in skus) {
					products.Add(new IAPProduct {
						productId = sku.productId,
						price = (sku.priceAmountMicros / 1000000m).ToString(CultureInfo.InvariantCulture),
						formattedPrice = sku.price,
						description = sku.description,
						currencyCode = sku.priceCurrencyCode
					});
				}
				if (completionHandler != null) {
					completionHandler(products);
				}
			};
			failed = (error) => {
				GoogleIABManager.queryInventorySucceededEvent -= succeeded;
				GoogleIABManager.queryInventoryFailedEvent -= failed;
				Debug.Log("IAP: no product data: " + error);
				if (completionHandler != null) {
					completionHandler(null);
				}
			};
			GoogleIABManager.queryInventorySucceededEvent += succeeded;
			GoogleIABManager.queryInventoryFailedEvent += failed;
			GoogleIAB.queryInventory(androidProductIdentifiers);
		}

		/// <summary>
		/// The handler (may be null) gets whether the product was bought, and the error text if not.
		/// </summary>
		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Action<GooglePurchase> succeeded = null;
			Action<string, int> failed = null;
			succeeded = (purchase) => {
				GoogleIABManager.purchaseSucceededEvent -= succeeded;
				GoogleIABManager.purchaseFailedEvent -= failed;
				if (completionHandler != null) {
					completionHandler(true, null);
				}
				GoogleIAB.consumeProduct(purchase.productId);
			};
			failed = (error, errorCode) => {
				GoogleIABManager.purchaseSucceededEvent -= succeeded;
				GoogleIABManager.purchaseFailedEvent -= failed;
				Debug.Log("IAP: " + productId + " not purchased: " + error + " (" + errorCode + ")");
				if (completionHandler != null) {
					completionHandler(false, error);
				}
			};
			GoogleIABManager.purchaseSucceededEvent += succeeded;
			GoogleIABManager.purchaseFailedEvent += failed;
			GoogleIAB.purchaseProduct(productId);
		}
	}
}
