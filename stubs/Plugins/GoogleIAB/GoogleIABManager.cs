// Stand-in for Prime31's GoogleIABManager (global namespace), the billing results that
// CurrencyShop/PackageStoreManager.cs (IAPAdapter) subscribes to with +=. Nothing here ever raises them:
// billing answers unpaid. They are plain delegate fields, so a test's own call may raise one.
using System;

public static class GoogleIABManager
{
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<string> consumePurchaseFailedEvent;
}
