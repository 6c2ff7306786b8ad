/*
 * Checks that performance samples and IAP analytics reach the server or the network log as the
 * server's shared constants direct. Tests change the AppConstants model held by the server before
 * the game starts or restarts, drive the map, settings and stores through Program commands, then
 * read the server's change events or parse the tab-separated s8log_network.log in the harness data
 * path. Change events are counted before the action so only the events that follow it are
 * examined.
 */
using System;
using System.IO;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Game;
using Belsavel.PerformanceTracking;
using Belsavel.PerformanceTracking.ChangeEvents;
using Belsavel.S8Log;
using PlayerStandIn;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J5 performance tracking and J6 analytics, from the start.</summary>
	[Collection("Game")]
	public class TrackingTests
	{
		/// <summary>
		/// The log category of IAP rows; IapRows filters by it and the preference test checks
		/// whether it is enabled.
		/// </summary>
		const string CatIap = "com.belsavel.prod.iapv2";

		static SharedConstantsMessage ServerConstants(GameHarness game)
		{
			// Returns the constants object kept in the server's data, so changes to it reach the
			// game at its next login.
			return ((AppConstantsMessage)game.Server.Data.Models["AppConstants"]).sharedConstants;
		}

		[Fact]
		public void PerformanceDataGoesOutWithTheNextChangeEvents()
		{
			using (var game = new GameHarness()) {
				// Tracking is on from the second start, whose cached constants say so before login.
				ServerConstants(game).performanceTrackingEnabled = true;
				game.RunUntilState("Map");
				game.Restart();
				game.RunUntilState("Map");
				// Frames run before the baseline so the FPS sampler has samples by the time the
				// next events go out.
				PlayerLoop.RunSeconds(6);
				// Only change events after this count are examined.
				int before = game.Server.ChangeEvents.Count;
				Program.Run("send MainCanvas/WorldMapRootView WorldMapView.OnSettingsButtonPressed");
				PlayerLoop.RunSeconds(1);
				Program.Run("tap MainCanvas/SettingsDialog/_musicToggle");
				// At least two new events are awaited: the one from the music toggle and the
				// performance event that goes out with it.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count >= before + 2, 25));
				var perf = game.Server.ChangeEvents.Skip(before).Select(e => e.message).OfType<PerformanceTrackingChangeEventMessage>().Single();
				Assert.True(perf.fpsSample.fpsAvg > 0);
				Assert.True(perf.fpsSample.fpsBucketCounts.Sum() >= 1);
				// The only load time reported is the startup one.
				Assert.Equal(SharedTrackingKeys.kStartupTrackingKey, Assert.Single(perf.loadTimes).identifier);
			}
		}

		[Fact]
		public void NothingIsTrackedWhileTheServerSaysOff()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				PlayerLoop.RunSeconds(6);
				int before = game.Server.ChangeEvents.Count;
				Program.Run("send MainCanvas/WorldMapRootView WorldMapView.OnSettingsButtonPressed");
				PlayerLoop.RunSeconds(1);
				Program.Run("tap MainCanvas/SettingsDialog/_musicToggle");
				// Only the toggle's event is needed, then one more second in case a performance
				// event came late, before asserting none did.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count >= before + 1, 25));
				PlayerLoop.RunSeconds(1);
				Assert.DoesNotContain(game.Server.ChangeEvents, e => e.message is PerformanceTrackingChangeEventMessage);
			}
		}

		/// <summary>The IAP rows of the network appender's file, each as its tracker keys and values.</summary>
		static System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> IapRows(GameHarness game)
		{
			// Each line is split on tabs: field 1 holds the category and field 3 the
			// pipe-separated values. Only the last keys.Count values are kept and paired with the
			// keys by position, so values ahead of the schema's are dropped; with keys A and B,
			// the values "x|y|1|2" give A=1 and B=2.
			var keys = new S8LogIAPTracker().SchemaKeyArray;
			return File.ReadAllLines(Path.Combine(game.DataPath, "s8log_network.log")).Select(l => l.Split('\t')).Where(f => f[1] == CatIap)
				.Select(f => f[3].Split('|').Reverse().Take(keys.Count).Reverse().Select((value, i) => (keys[i], value)).ToDictionary(kv => kv.Item1, kv => kv.Item2)).ToList();
		}

		[Fact]
		public void UnpaidPurchaseInTheGemStoreWritesItsFunnelRows()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				string file = Path.Combine(game.DataPath, "s8log_network.log");
				// The schema row is the only line of its category; its values end with the
				// IsFunnelStart key that the IAP rows are read by.
				string[] schema = File.ReadAllLines(file).Select(l => l.Split('\t')).Single(f => f[1] == "com.belsavel.sys.schema");
				Assert.EndsWith("|IsFunnelStart", schema[3]);

				Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/WorldMapRootView") != null, 5), "no map header");
				Program.Send(GameObject.Find("MainCanvas/WorldMapRootView"), "WorldMapView.OnCurrencyButtonPressed");
				Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/GemStoreDialog/_tableView/_content/CurrencyShopRow_0/CurrencyItemView(Clone)") != null, 5), "no gem store");
				Program.Send(GameObject.Find("MainCanvas/GemStoreDialog/_tableView/_content/CurrencyShopRow_0/CurrencyItemView(Clone)"), "CurrencyItemView.OnBuyButtonPressed");
				PlayerLoop.RunSeconds(0.5f);

				var rows = IapRows(game);
				// Opening the store writes a Show row, and the buy writes two Purchase rows.
				Assert.Equal(new[] { "Show", "Purchase", "Purchase" }, rows.Select(row => row["Action"]));
				Assert.Equal("1", rows[0]["IsFunnelStart"]);
				Assert.Equal("gems_small,gems_medium_sale,gems_medium,gems_large", rows[0]["PackagesSurfaced"]);
				Assert.All(rows, row => Assert.Equal("GemStoreDialog", row["Channel"]));
				// The purchase rows go from Start to Error, since no payment was made, and the
				// error row carries the package, a message and a balance of 25.
				Assert.Equal(new[] { "Start", "Error" }, rows.Skip(1).Select(row => row["Status"]));
				Assert.Equal("gems_small", rows[2]["PackageName"]);
				Assert.Equal("No payment was made for gems_small", rows[2]["ErrorInfo"]);
				Assert.Equal("25", rows[2]["CurrencyBalance"]);
				// Every IAP row's second value must equal the schema row's second value, tying
				// each row to the schema it was written with.
				string md5 = schema[3].Split('|')[1];
				Assert.All(File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f[1] == CatIap), f => Assert.Equal(md5, f[3].Split('|')[1]));
			}
		}

		[Fact]
		public void SaleDialogStartsItsOwnFunnelWithItsPackage()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/WorldMapRootView/_saleButton") != null, 5), "no sale button");
				Program.Send(GameObject.Find("MainCanvas/WorldMapRootView"), "WorldMapView.OnSaleButtonPressed");
				Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("MainCanvas/SaleDialog") != null, 5), "no sale dialog");
				Program.Send(GameObject.Find("MainCanvas/SaleDialog"), "CurrencySinglePackageView.ConfirmPurchase");
				PlayerLoop.RunSeconds(0.5f);

				var rows = IapRows(game);
				Assert.Equal(new[] { "SaleDialog", "SaleDialog", "SaleDialog" }, rows.Select(row => row["Channel"]));
				Assert.Equal("gems_medium_sale", rows[0]["PackagesSurfaced"]);
				// The sale dialog's Show row has an empty status, unlike the two purchase rows.
				Assert.Equal(new[] { "", "Start", "Error" }, rows.Select(row => row["Status"]));
				Assert.Equal("gems_medium_sale", rows[2]["PackageName"]);
			}
		}

		[Fact]
		public void CategoryWithoutPreferenceSendsNothing()
		{
			using (var game = new GameHarness()) {
				// With no tracking preference the IAP category's info level is off, while the
				// schema category stays on.
				ServerConstants(game).trackingPreference = null;
				game.RunUntilState("Map");
				Assert.False(Category.GetExisting(CatIap).IsInfoEnabled);
				Assert.True(Category.GetExisting("com.belsavel.sys.schema").IsInfoEnabled);
			}
		}
	}
}
