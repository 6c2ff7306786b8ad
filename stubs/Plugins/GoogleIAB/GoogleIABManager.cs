// Stand-in for Prime31's GoogleIABManager (global namespace), the billing results that
// CurrencyShop/PackageStoreManager.cs (IAPAdapter) and Shop/Internal/IAP.cs subscribe to with +=. Only
// the GoogleIAB stand-in raises them, and it pays for nothing by itself. They are plain delegate fields,
// so a test's own call may raise one.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<string> consumePurchaseFailedEvent;
}
