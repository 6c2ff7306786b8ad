using System.Linq;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Currency;
using Belsavel.CurrencyShop;
using Belsavel.Energy;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Game.UI;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J27 (energy), J28 (gems), J29 (gem packages for real money), from the Player's start.</summary>
	[Collection("Game")]
	public class EconomyTests
	{
		/// <summary>
		/// Returns null while the named view is not open under MainCanvas, so callers can poll it.
		/// </summary>
		static GameObject View(string name)
		{
			return GameObject.Find("MainCanvas/" + name);
		}

		static void RunUntilShown(string name)
		{
			// Runs frames for at most 5 seconds and fails with the view's name if it never
			// appears.
			Assert.True(PlayerLoop.RunUntil(() => View(name) != null, 5), name + " did not open");
		}

		static UserInfoMessage Player(GameHarness game)
		{
			return ((AppUserInfoMessage)game.Server.Data.Models["UserInfo"]).userInfo;
		}

		/// <summary>The map is up, with its header (the WorldMapView) configured.</summary>
		static WorldMapView StartOnMap(GameHarness game)
		{
			game.RunUntilState("Map");
			// The header can come up after the state change, so the test waits up to 10 s for it
			// and then runs one more second before using it.
			Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<WorldMapView>() != null, 10), "no map header");
			PlayerLoop.RunSeconds(1);
			return Object.FindObjectOfType<WorldMapView>();
		}

		[Fact]
		public void EnergyRegeneratesAndIsRefilledWithGemsInTheEnergyStore()
		{
			using (var game = new GameHarness()) {
				// 2 of 5 lives, the last one counted 2 intervals (1800 s each) and 100 s ago.
				Player(game).energy = 2;
				// The checkpoint is 3700 s ago: two whole 1800 s intervals add 2 lives (2 → 4),
				// and the 100 s left over leaves 1700 s to the next one.
				Player(game).energyLastCheckpoint = (int)TimeUtils.UnixTime - 2 * 1800 - 100;
				WorldMapView header = StartOnMap(game);

				Assert.Equal(4, EnergyManager.Instance.Energy());
				// The range allows up to 10 s of elapsed run time since the checkpoint was set.
				Assert.InRange(EnergyManager.Instance.TimeUntilNextEnergy(), 1690, 1700);

				header.OnEnergyButtonPressed();
				RunUntilShown("EnergyAskFriendDialog");
				// The energy store is hosted in EnergyAskFriendDialog, and confirming there buys
				// the refill.
				View("EnergyAskFriendDialog").GetComponent<EnergyStoreView>().ConfirmPurchase();
				RunUntilShown("EnergyRefilledDialog");

				Assert.Equal(5, EnergyManager.Instance.Energy());
				// The account starts with 25 gems and the refill costs 12.
				Assert.Equal(25 - 12, CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.FAVORPOINTS));
				Singleton<ChangeEventController>.Instance.FlushChangeEvents();
				// Queued events reach the server only after a flush, so the test waits up to 10 s
				// for the buy event to arrive.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Any(e => e.message is AppBuyItemChangeEventMessage), 10));
				var bought = (AppBuyItemChangeEventMessage)game.Server.ChangeEvents.Last(e => e.message is AppBuyItemChangeEventMessage).message;
				Assert.Equal(900, bought.itemId);
				Assert.Equal(1, bought.quantity);
			}
		}

		static int Gems()
		{
			return CurrencyManager.Instance.CurrencyAmount(CurrencyManager.CurrencyType.FAVORPOINTS);
		}

		/// <summary>The rows of the open gem store, once loaded: package name, price shown, sale banner.</summary>
		static CurrencyItemView[] StoreRows()
		{
			// The rows load after the dialog opens, so the test waits for all 4 package rows
			// before returning them.
			Assert.True(PlayerLoop.RunUntil(() => View("GemStoreDialog") != null && View("GemStoreDialog").GetComponentsInChildren<CurrencyItemView>().Length == 4, 5), "gem store rows");
			return View("GemStoreDialog").GetComponentsInChildren<CurrencyItemView>();
		}

		static string Text(CurrencyItemView row, string field)
		{
			// Reads the text of the row child with the given name, such as "_currentPrice" or
			// "_currencyAmount".
			return row.transform.Find(field).GetComponent<FontController>().text;
		}

		static void Close(string dialog)
		{
			RunUntilShown(dialog);
			View(dialog).GetComponent<MessageView>().ConfirmPositiveButtonPressed();
			// The extra half second lets the dialog's close and the purchase callbacks play out
			// before the caller asserts.
			PlayerLoop.RunSeconds(0.5f);
		}

		[Fact]
		public void ShortOfGemsTheGemStoreOpensAndTheItemIsBoughtWithTheGemsBought()
		{
			using (var game = new GameHarness()) {
				Player(game).favorAmount = 5;
				Player(game).energy = 1;
				// With the checkpoint set to now, no life regenerates during the test.
				Player(game).energyLastCheckpoint = (int)TimeUtils.UnixTime;
				WorldMapView header = StartOnMap(game);

				// A refill costs 12 gems: with 5 the energy store's buy opens the gem store instead,
				// cheapest package first.
				header.OnEnergyButtonPressed();
				RunUntilShown("EnergyAskFriendDialog");
				View("EnergyAskFriendDialog").GetComponent<EnergyStoreView>().ConfirmPurchase();
				CurrencyItemView[] rows = StoreRows();
				Assert.Equal(new[] { "$0.99", "$0.99", "$1.99", "$4.99" }, rows.Select(row => Text(row, "_currentPrice")));
				Assert.Equal(5, Gems());

				// Without this call billing answers the next purchase as unpaid, as the
				// forged-purchase test shows.
				GoogleIAB.PayNextPurchase();
				rows.First(row => Text(row, "_currencyAmount") == "50").OnBuyButtonPressed();
				Close("GemsPurchasedDialog");

				// 5 + 50 bought, less 12 for the refill, which is granted once.
				Assert.Equal(5, EnergyManager.Instance.Energy());
				// 5 held + 50 bought − 12 for the refill = 43.
				Assert.Equal(43, Gems());
				// The purchase is sent to the server for checking.
				Assert.Contains("processProtobufAndroidMarketTransactions", game.Server.Calls);
				Singleton<ChangeEventController>.Instance.FlushChangeEvents();
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Any(e => e.message is AppBuyItemChangeEventMessage), 10));
			}
		}

		[Fact]
		public void SalePackageFromTheMapHeaderIsBoughtAndCheckedByTheServer()
		{
			using (var game = new GameHarness()) {
				WorldMapView header = StartOnMap(game);
				Assert.True(GameObject.Find("MainCanvas/WorldMapRootView/_saleButton").activeSelf);

				header.OnSaleButtonPressed();
				RunUntilShown("SaleDialog");
				Assert.Equal("$1.99", View("SaleDialog").transform.Find("_basePrice").GetComponent<FontController>().text);
				GoogleIAB.PayNextPurchase();
				View("SaleDialog").GetComponent<CurrencySinglePackageView>().ConfirmPurchase();
				Close("GemsPurchasedDialog");

				Assert.Equal(25 + 120, Gems());
				// The server's stored balance matches the client's, so the server credited the 120
				// as well.
				Assert.Equal(25 + 120, Player(game).favorAmount);
				Assert.Null(View("SaleDialog"));
			}
		}

		[Fact]
		public void UnpaidForgedAndReplayedPurchasesAddNoGems()
		{
			using (var game = new GameHarness()) {
				StartOnMap(game);
				StoreProduct small = null;
				StoreProductManager.Instance.RequestStoreProductList(products => small = products.First(p => p.ProductId == "gems_small"), null);
				string error = null;
				int paid = 0;
				// Stores the failure message so each step can assert which refusal it got.
				System.Action<string> failed = message => error = message;

				// Nobody pays: billing answers unpaid, and the server is not asked.
				small.Purchase(() => paid++, failed, null);
				Assert.Equal("No payment was made for gems_small", error);
				Assert.DoesNotContain("processProtobufAndroidMarketTransactions", game.Server.Calls);

				// A receipt the store did not sign is refused.
				GooglePurchase receipt = null;
				System.Action<GooglePurchase> keep = purchase => receipt = purchase;
				// Captures the receipt billing produces, so it can be forged and replayed below;
				// the handler is removed right after this purchase.
				GoogleIABManager.purchaseSucceededEvent += keep;
				GoogleIAB.PayNextPurchase();
				small.Purchase(() => paid++, failed, null);
				GoogleIABManager.purchaseSucceededEvent -= keep;
				Assert.True(PlayerLoop.RunUntil(() => paid == 1, 10));
				error = null;
				// The JSON is changed to name gems_large while the signature stays the one made
				// for gems_small, so the signature check fails.
				GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = "gems_large", originalJson = receipt.originalJson.Replace("gems_small", "gems_large"), signature = receipt.signature });
				Assert.True(PlayerLoop.RunUntil(() => error != null, 10));
				Assert.Equal("The purchase's signature does not match", error);

				// The same purchase is credited once only.
				error = null;
				// Replaying the exact receipt that was already credited is refused: paid stays 1
				// and the balance rises only by the one 50 pack.
				GoogleIABManager.consumePurchaseSucceededEvent(receipt);
				Assert.True(PlayerLoop.RunUntil(() => error != null, 10));
				Assert.Equal(1, paid);
				Assert.Equal(25 + 50, Gems());
			}
		}

		[Fact]
		public void SinglePackageOfferIsTheSmallestThatCoversTheShortfall()
		{
			using (var game = new GameHarness()) {
				StartOnMap(game);
				// 25 gems: 60 needed is 35 short, the 50 pack covers it; 200 is 175 short, only the 300 pack does.
				Assert.Equal("50", new CurrencySinglePackageController(60, null, null, null).GetFormattedAmountString());
				Assert.Equal("300", new CurrencySinglePackageController(200, null, null, null).GetFormattedAmountString());
			}
		}

		[Fact]
		public void EnergyStopsAtTheMaximumAndCountsDownToFull()
		{
			using (var game = new GameHarness()) {
				Player(game).energy = 1;
				// Energy 1, with 100 s of the current 1800 s interval already gone.
				Player(game).energyLastCheckpoint = (int)TimeUtils.UnixTime - 100;
				StartOnMap(game);

				Assert.Equal(1, EnergyManager.Instance.Energy());
				// 1700 s to the next life, then 3 more intervals of 1800 s to 5.
				Assert.InRange(EnergyManager.Instance.TimeUntilFullEnergy(), 1690 + 3 * 1800, 1700 + 3 * 1800);

				// Ten intervals later there are 5 lives, not 11.
				Player(game).energyLastCheckpoint -= 10 * 1800;
				game.Restart();
				StartOnMap(game);
				Assert.Equal(5, EnergyManager.Instance.Energy());
				Assert.Equal(0, EnergyManager.Instance.TimeUntilFullEnergy());
				// Without the flag the result is capped at the maximum of 5; with it, 5 + 3 = 8.
				Assert.Equal(5, EnergyManager.Instance.AddToEnergy(3, false));
				Assert.Equal(8, EnergyManager.Instance.AddToEnergy(3, true));
			}
		}
	}
}
