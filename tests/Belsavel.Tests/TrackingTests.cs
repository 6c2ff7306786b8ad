using System;
using System.IO;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Game;
using Belsavel.PerformanceTracking;
using Belsavel.PerformanceTracking.ChangeEvents;
using Belsavel.S8Log;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J5 performance tracking and J6 analytics, from the start.</summary>
	[Collection("Game")]
	public class TrackingTests
	{
		const string CatIap = "com.belsavel.prod.iapv2";

		static SharedConstantsMessage ServerConstants(GameHarness game)
		{
			return ((AppConstantsMessage)game.Server.Data.Models["AppConstants"]).sharedConstants;
		}

		[Fact]
		public void PerformanceDataGoesOutWithTheNextChangeEvents()
		{
			using (var game = new GameHarness()) {
				ServerConstants(game).performanceTrackingEnabled = true;
				game.RunUntilState("Map");
				PlayerLoop.RunSeconds(6);
				Assert.True(PerformanceTracker.PerfTracker.StartTrackingKey("TEST"));
				PlayerLoop.RunSeconds(1);
				Assert.True(PerformanceTracker.PerfTracker.EndTrackingKey("TEST"));
				int before = game.Server.ChangeEvents.Count;
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count >= before + 2, 25));
				var perf = game.Server.ChangeEvents.Skip(before).Select(e => e.message).OfType<PerformanceTrackingChangeEventMessage>().Single();
				Assert.True(perf.fpsSample.fpsAvg > 0);
				Assert.True(perf.fpsSample.fpsBucketCounts.Sum() >= 1);
				Assert.Equal("TEST", Assert.Single(perf.loadTimes).identifier);
			}
		}

		[Fact]
		public void NothingIsTrackedWhileTheServerSaysOff()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.False(PerformanceTracker.PerfTracker.StartTrackingKey("TEST"));
				int before = game.Server.ChangeEvents.Count;
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count >= before + 1, 25));
				PlayerLoop.RunSeconds(1);
				Assert.DoesNotContain(game.Server.ChangeEvents, e => e.message is PerformanceTrackingChangeEventMessage);
			}
		}

		[Fact]
		public void IapTrackerRowsReachTheNetworkAppenderUnderTheServersPreference()
		{
			using (var game = new GameHarness()) {
				var preferences = new TrackingPreferenceMessage();
				preferences.data[CatIap] = new TrackingPreferenceDetailsMessage { priority = (int)PriorityLevel.INFO };
				ServerConstants(game).trackingPreference = preferences;
				game.RunUntilState("Map");

				string file = Path.Combine(game.DataPath, "s8log_network.log");
				string[] schema = File.ReadAllLines(file).Select(l => l.Split('\t')).Single(f => f[1] == "com.belsavel.sys.schema");
				Assert.EndsWith("|IsFunnelStart", schema[3]);

				Type loggerType = typeof(S8LogIAPTracker).Assembly.GetType("Belsavel.S8Log.S8Logger");
				object logger = UnityEngine.Object.FindObjectOfType(loggerType);
				var data = (S8LogIAPTrackData)loggerType.GetMethod("GetTrackDataWithCategory").MakeGenericMethod(typeof(S8LogIAPTrackData)).Invoke(logger, new object[] { CatIap });
				data.Channel = "shop";
				data.ViewName = "store";
				data.IsFunnelStart = true;
				data.Send();

				string[] row = File.ReadAllLines(file).Select(l => l.Split('\t')).Single(f => f[1] == CatIap);
				string[] fields = row[3].Split('|');
				Assert.Equal(schema[3].Split('|')[1], fields[1]);
				Assert.Contains("shop", fields);
				Assert.Equal("1", fields.Last());
			}
		}

		[Fact]
		public void CategoryWithoutPreferenceSendsNothing()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.False(Category.GetExisting(CatIap).IsInfoEnabled);
				Assert.True(Category.GetExisting("com.belsavel.sys.schema").IsInfoEnabled);
			}
		}
	}
}
