// Part of the stand-in for the game's server (see GameServer.cs): the check of a Google Play purchase
// that the client sends once it has consumed it ("processProtobufAndroidMarketTransactions", a
// GooglePlayTransactionMessage: the product id, the purchase's JSON as the store gave it, and the store's
// signature of that JSON). Written from the client's message and its billing front, not from any server
// code.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Shop;

namespace GameServerStandIn
{
	/// <summary>
	/// A receipt is good when the store's signature of its JSON verifies with the app's public key
	/// (the androidPublicKey of the AppConstants model, SHA1withRSA as Google Play signs), the JSON
	/// names the same product as the message and a finished purchase (purchaseState 0), its
	/// purchaseToken has not been credited before, and the product is a gem (favor) package of the
	/// StoreProductList model. A good receipt credits the package's amount to the player's gems.
	/// </summary>
	public static class GooglePlayReceipts
	{
		/// <summary>
		/// The purchase tokens credited, per player data.
		/// </summary>
		private static readonly ConditionalWeakTable<GameData, HashSet<string>> _credited = new ConditionalWeakTable<GameData, HashSet<string>>();

		/// <summary>
		/// Null when the receipt was good and is credited, else why it was refused.
		/// </summary>
		public static string Credit(GameData data, GooglePlayTransactionMessage transaction)
		{
			if (string.IsNullOrEmpty(transaction.data) || string.IsNullOrEmpty(transaction.signature)) {
				return "The purchase has no receipt";
			}
			if (!SignatureMatches(data, transaction.data, transaction.signature)) {
				return "The purchase's signature does not match";
			}

			string productId;
			int purchaseState;
			string purchaseToken;
			try {
				using (JsonDocument json = JsonDocument.Parse(transaction.data)) {
					productId = json.RootElement.GetProperty("productId").GetString();
					purchaseState = json.RootElement.GetProperty("purchaseState").GetInt32();
					purchaseToken = json.RootElement.GetProperty("purchaseToken").GetString();
				}
			}
			catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException) {
				return "The purchase's receipt cannot be read";
			}
			if (productId != transaction.id) {
				return "The receipt is for " + productId + ", not " + transaction.id;
			}
			if (purchaseState != 0) {
				return "The purchase of " + productId + " is not finished";
			}

			StoreProductMessage product = null;
			StoreProductListMessage list = Model<StoreProductListMessage>(data, "StoreProductList");
			foreach (StoreProductMessage p in list == null || list.products == null ? new StoreProductMessage[0] : list.products) {
				if (p.productId == productId) {
					product = p;
				}
			}
			if (product == null || product.productType != (int)StoreProductType.FavorPackage) {
				return productId + " is not sold";
			}

			HashSet<string> credited = _credited.GetOrCreateValue(data);
			if (!credited.Add(purchaseToken)) {
				return "The purchase " + purchaseToken + " was already credited";
			}
			((IUserInfoMessage)data.Models["UserInfo"]).UserInfo.favorAmount += product.amount;
			return null;
		}

		private static bool SignatureMatches(GameData data, string receipt, string signature)
		{
			AppConstantsMessage constants = Model<AppConstantsMessage>(data, "AppConstants");
			string publicKey = constants == null ? null : constants.sharedConstants.androidPublicKey;
			if (string.IsNullOrEmpty(publicKey)) {
				return false;
			}
			publicKey = Regex.Replace(publicKey, @"-+(BEGIN|END) PUBLIC KEY-+|\s", string.Empty);
			try {
				using (RSA rsa = RSA.Create()) {
					rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(receipt), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
				}
			}
			catch (FormatException) {
				return false;
			}
			catch (CryptographicException) {
				return false;
			}
		}

		private static T Model<T>(GameData data, string key) where T : class
		{
			Belsavel.Core.Protobuf.ProtobufMessage model;
			return data.Models.TryGetValue(key, out model) ? model as T : null;
		}
	}
}
