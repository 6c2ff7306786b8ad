// Stand-in for Prime31's Android in-app billing plug-in (GoogleIAB, global namespace), as
// CurrencyShop/PackageStoreManager.cs (IAPAdapter) calls it: init with the store's public key. No store is
// reached: billing stays unpaid, and nothing is bought unless a test raises GoogleIABManager's events.
public static class GoogleIAB
{
	private static string _publicKey;

	public static void init(string publicKey) {
		_publicKey = publicKey;
	}
}
