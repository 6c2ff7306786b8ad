// Stand-in for Prime31's Android in-app billing plug-in (GoogleIAB, global namespace), as the game's
// billing front Shop/Internal/IAP.cs and CurrencyShop/PackageStoreManager.cs (IAPAdapter) call it: init
// with the app's public key, the listings of some products, a purchase, its consumption. No store and no
// payment are reached. The listings are the stand-in store's own console table below. A purchase answers
// unpaid (purchaseFailedEvent) unless a test's own call (PayNextPurchase) has paid for it; then it comes
// back with a receipt signed as the store signs one (SHA1withRSA, with the stand-in store's key, whose
// public half is the androidPublicKey of the server stand-in's AppConstants), so that the game server
// can check it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

public static class GoogleIAB
{
	/// <summary>
	/// Google Play's response code for an error: here, that no payment was made.
	/// </summary>
	public const int kResultError = 6;

	/// <summary>
	/// The in-app products set up for the app in the stand-in store's console: id and price in
	/// micros of US dollars.
	/// </summary>
	private static readonly Dictionary<string, long> _consolePrices = new Dictionary<string, long> {
		{ "gems_small", 990000 },
		{ "gems_medium", 1990000 },
		{ "gems_large", 4990000 },
		{ "gems_medium_sale", 990000 },
	};

	/// <summary>
	/// The stand-in store's signing key (a key made for the stand-in, PKCS#8, base64).
	/// </summary>
	private const string kStoreSigningKey = "MIIEvQIBADANBgkqhkiG9w0BAQEFAASCBKcwggSjAgEAAoIBAQDWiySQhz99a5kHNUFH2WY1b5YzszqdaiJThcdnQoeE5Jr8rAhq6oCQ1KPvIu2Nmd8FFyI13dU63eRvF3RtOXlDy3bgyTAHs79CZrSk8Tb4brRYoArjzHkaz1XBMIQlvohGir0gcpoGsn7ajBMKUp0D5tHRcyc5K0uLh/9nXqMVilrOBbEAEKRJgqpiWdjErE6s06czegQU+Izt5U/dZOrWREEyxyRt9hWhE7AIFbEua4uIkoQO0Z6XYinoSu//OCFh39l9rQgaOSxInc0hQ0AUBncYLvuu2VLf7AcgFhgKgTsH/TcBQ0FQ/xFO0DNji9OEVsKJDDFqmetTMruWKI1LAgMBAAECggEACbRklIcRp6Y411sg11OtrGgeRrtqQNmesOGByhl30NqYaiqL/O4bn7GGstgFH90gefX4bbBZp16HKUFJ2nD5m8f12igvnIGUerfznuxsXKOBU+r1YyWKKtzLF8COkbiDKJG5CWE1t2zWkSM570MaaCVGQ2+ujAb51VdzBaWBwgUZbhuKn1ayf5F2Swi0uqYdIDQsxefr//OvaitsrwLrhojjm1moAJ5afXlHJz+b++sNAdbZRPp3yxuldDQbfbfARKtYlqkLM+XNe8A8vtMj7eAfhk9TInWjyiQwrNWKnt+2HFPiXnUhbOWJwwlwGupldo7wbJ08cu5up5DvJ3qiAQKBgQDwE3esc3RR6kY6jRJNwzobrLPXsYE0xvGrQ5PqmmU0bVlyYeloH98CtmKU3KRmfVFX1Z4qvfgadW3N9S9uGP0bwO7CeOhcm8XrVkCukhLSf3ge3u3ZnyfGQM2oPbuxdcwQktAxuEqwcfr9b2fFUs+6jnIUfQ/dFtItztW7fj3/SwKBgQDkxiD5doTu/1eQeclE2sXEcDsDs9NA327dXC4s4JaSZ1O3m91RBzR37JGIRveY4lJh6JfwfttDUQX4ZSJbGQeZQoCiF9dgrBal5C60KhO8duN00CFF1LuAduD86YB8vQHDpgKabyPXCEv/cXXjm4HnkbrMkZtCvVEJo6jNG7DqAQKBgEMwz5+eOIHslXcxoFvPNeYk8bh+X3EL9Ps/0JgqWgTQTeZrbM3NjbbOoMyU7BYbILb6fGft/xA4qWCpLHsd10j7OFeJS08P8daprzSsgUQUlOPe9Kahmpor7OMXU/6Yv2IsFMS1lYHIhLyFf3+Ea8sErvz4+4WfK3fSmZL+BA/9AoGBALvehNe336TQ5dzMVl+H9R7DN4Nr2lEM62M3Pug1qxEhb1t50P6olwrgqAasmMnhGdwzgQrLck5OrEN28gazgEz4kuAKCiHmUFb9Eul7IGgFjfawsJJDB5OQjGTFcHF/WYKMwtiF6n2834QvbatzWfOL9kXmUQU2qOTslEOTuO4BAoGAP9LwxsCIMV6IXscqMncZpMOqDoWkWjvE/6tpUy+hfl2iLqYFRh+Ae7SU/YbkHxSQe/n+DUFyRglgfPmapRtG+tnlGgQFU3GtqI+S95bvnTzG/1wEyiH83ROMT+IKkgqk2Cc36M81u9b3xgq0rFLdJnHGjPVfGUR13yy99bEJosU=";

	private static string _publicKey;
	private static bool _payNextPurchase;
	private static int _orderCount;

	/// <summary>
	/// Bought and not yet consumed, by product id.
	/// </summary>
	private static readonly Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

	public static void init(string publicKey)
	{
		_publicKey = publicKey;
	}

	/// <summary>
	/// Answers with the purchases owned and the listings of the products the console has among skus.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		var listings = new List<GoogleSkuInfo>();
		foreach (string sku in skus) {
			long micros;
			if (_consolePrices.TryGetValue(sku, out micros)) {
				listings.Add(new GoogleSkuInfo {
					productId = sku,
					price = (micros / 1000000m).ToString("$0.00", CultureInfo.InvariantCulture),
					priceAmountMicros = micros,
					priceCurrencyCode = "USD",
					description = sku,
				});
			}
		}
		if (GoogleIABManager.queryInventorySucceededEvent != null) {
			GoogleIABManager.queryInventorySucceededEvent(new List<GooglePurchase>(_owned.Values), listings);
		}
	}

	/// <summary>
	/// The purchase sheet: nobody pays, so it fails, unless PayNextPurchase was called.
	/// </summary>
	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		if (!_payNextPurchase || !_consolePrices.ContainsKey(sku) || _owned.ContainsKey(sku)) {
			if (GoogleIABManager.purchaseFailedEvent != null) {
				GoogleIABManager.purchaseFailedEvent("No payment was made for " + sku, kResultError);
			}
			return;
		}
		_payNextPurchase = false;

		_orderCount++;
		string json = "{\"orderId\":\"GPA.STANDIN-" + _orderCount + "\",\"productId\":\"" + sku
			+ "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
			+ ",\"purchaseState\":0,\"developerPayload\":\"" + developerPayload
			+ "\",\"purchaseToken\":\"" + Guid.NewGuid().ToString("N") + "\"}";
		string signature;
		using (RSA rsa = RSA.Create()) {
			rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(kStoreSigningKey), out _);
			signature = Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(json), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
		}
		var purchase = new GooglePurchase { productId = sku, originalJson = json, signature = signature };
		_owned[sku] = purchase;
		if (GoogleIABManager.purchaseSucceededEvent != null) {
			GoogleIABManager.purchaseSucceededEvent(purchase);
		}
	}

	/// <summary>
	/// Uses up an owned purchase, so that the product can be bought again.
	/// </summary>
	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (!_owned.TryGetValue(sku, out purchase)) {
			if (GoogleIABManager.consumePurchaseFailedEvent != null) {
				GoogleIABManager.consumePurchaseFailedEvent(sku + " is not owned");
			}
			return;
		}
		_owned.Remove(sku);
		if (GoogleIABManager.consumePurchaseSucceededEvent != null) {
			GoogleIABManager.consumePurchaseSucceededEvent(purchase);
		}
	}

	/// <summary>
	/// Host only, for a test's own call (nothing in the game calls it): the player pays for the next
	/// purchase.
	/// </summary>
	public static void PayNextPurchase()
	{
		_payNextPurchase = true;
	}
}
