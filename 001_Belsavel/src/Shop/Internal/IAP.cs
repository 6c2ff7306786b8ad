using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Shop.Internal
{
	/// <summary>
	/// One front for the platforms' billing, as IAPAdapter calls it: product data and consumable
	/// purchases. Only Google Play billing is linked (GoogleIAB), and it offers no product query or
	/// purchase call here, so the store lists no product and every purchase fails as billing
	/// unavailable, reported as GoogleIABManager.purchaseFailedEvent, the event IAPAdapter hears.
	/// Nothing is ever bought.
	/// </summary>
	public static class IAP
	{
		/// <summary>
		/// Google Play's response code for billing that is not available.
		/// </summary>
		public const int kBillingUnavailable = 3;

		private const string kBillingUnavailableMessage = "Billing is not available";

		/// <summary>
		/// Each platform has its own product ids; Android uses androidProductIdentifiers. The
		/// handler gets the listings the store returned, here none.
		/// </summary>
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidProductIdentifiers, Action<List<IAPProduct>> completionHandler)
		{
			Debug.Log("IAP: billing not available, no product data for " + (androidProductIdentifiers == null ? 0 : androidProductIdentifiers.Length) + " products");
			if (completionHandler != null)
			{
				completionHandler(new List<IAPProduct>());
			}
		}

		/// <summary>
		/// The handler (may be null) gets false and the error text.
		/// </summary>
		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Debug.Log("IAP: billing not available, " + productId + " not purchased");
			if (completionHandler != null)
			{
				completionHandler(false, kBillingUnavailableMessage);
			}
			if (GoogleIABManager.purchaseFailedEvent != null)
			{
				GoogleIABManager.purchaseFailedEvent(kBillingUnavailableMessage, kBillingUnavailable);
			}
		}
	}
}
