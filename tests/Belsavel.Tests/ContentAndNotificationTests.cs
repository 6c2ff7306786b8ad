/*
 * Runs the game end to end through GameHarness and checks what reaches it from the fake server:
 * constants, texts and seen flags, game mode switching, content package downloads, the push token
 * and local notifications. Each test builds a harness in a using block. It may first edit
 * game.Server.Data.Models so that RunUntilState("Map") loads the edited data, then drives frames
 * with PlayerLoop and asserts on the Singleton instances. The xUnit collection keeps these tests
 * from running in parallel with the others in "Game", which share that static state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.GameModes;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J4 settings and text, J7 content packages, J8 notifications, from the start.</summary>
	[Collection("Game")]
	public class ContentAndNotificationTests
	{
		/// <summary>
		/// Looked up on every access rather than kept in a field, so it follows whichever instance
		/// Singleton holds at the time.
		/// </summary>
		static PackageManager Packages
		{
			get { return Singleton<PackageManager>.Instance; }
		}

		/// <summary>
		/// Tests change the returned message in place before RunUntilState or Restart, so the
		/// game's next load sees the change.
		/// </summary>
		static AppConstantsMessage ServerConstants(GameHarness game)
		{
			return (AppConstantsMessage)game.Server.Data.Models["AppConstants"];
		}

		[Fact]
		public void ServerConstantsTextsAndSeenFlagsReachTheGame()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.Equal(14400, Singleton<SharedConstants>.Instance.TimedOutLoginDelay);
				Assert.Equal("Exit", Singleton<AppStrings>.Instance.StringForKey("EXIT:BUTTON:EXIT"));
				Assert.Equal("Ann sent you a life!", Singleton<AppStrings>.Instance.StringForKey("INBOX:FRIEND_SENT_YOU_LIFE", "Ann"));
				// A key with no string gives an empty string, not null.
				Assert.Equal("", Singleton<AppStrings>.Instance.StringForKey("NO:SUCH:KEY"));

				SeenFlagManager.MarkSeen("42", SeenFlagType.Item);
				// Restarting between marking and checking shows that the flag outlives a new start
				// of the game.
				game.Restart();
				game.RunUntilState("Map");
				Assert.True(SeenFlagManager.HasSeen("42", SeenFlagType.Item));
				// The same id under another SeenFlagType stays unseen, so flags are kept per type.
				Assert.False(SeenFlagManager.HasSeen("42", SeenFlagType.Quest));
			}
		}

		[Fact]
		public void GameModesSwitchInOrderAndFallBack()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				GameModeManager modes = Singleton<GameModeManager>.Instance;
				Assert.True(GameMode.IsActive<LocalBoardMode>());

				var heard = new List<string>();
				Action<Type> willLeave = t => heard.Add("will leave " + t.Name), willEnter = t => heard.Add("will enter " + t.Name);
				// didEnter appends " (not current)" when the entered mode is not yet active as the
				// event fires, so the list expected below proves the mode is already current by
				// then.
				Action<Type> didLeave = t => heard.Add("did leave " + t.Name), didEnter = t => heard.Add("did enter " + t.Name + (GameMode.IsActive(t) ? "" : " (not current)"));
				GameModeManager.WillLeaveGameMode += willLeave;
				GameModeManager.WillEnterGameMode += willEnter;
				GameModeManager.DidLeaveGameMode += didLeave;
				GameModeManager.DidEnterGameMode += didEnter;
				try {
					modes.EnableGameMode<EditableItemEditMode>();
					// Both Will events come before both Did events, and leaving comes before
					// entering in each pair.
					Assert.Equal(new[] { "will leave LocalBoardMode", "will enter EditableItemEditMode", "did leave LocalBoardMode", "did enter EditableItemEditMode" }, heard);

					// Enabling the current mode, or disabling another, changes nothing.
					heard.Clear();
					modes.EnableGameMode<EditableItemEditMode>();
					modes.DisableGameMode<WallEditMode>();
					Assert.Empty(heard);

					// Leaving a mode goes back to the one before.
					modes.EnableGameMode<WallEditMode>();
					// WallEditMode was entered on top of EditableItemEditMode, so disabling the
					// current mode returns to EditableItemEditMode, not to LocalBoardMode.
					modes.DisableCurrentGameMode();
					Assert.True(GameMode.IsActive<EditableItemEditMode>());
				}
				finally {
					// The events are static; without these removals the handlers would keep
					// writing into this test's list during later tests.
					GameModeManager.WillLeaveGameMode -= willLeave;
					GameModeManager.WillEnterGameMode -= willEnter;
					GameModeManager.DidLeaveGameMode -= didLeave;
					GameModeManager.DidEnterGameMode -= didEnter;
				}
			}
		}

		[Fact]
		public void RegionPackageIsDownloadedAfterTheServerManifest()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => Packages.IsDownloaded("region_03"), 20));
				Assert.True(Singleton<AssetManager>.Instance.HasLoadedServerManifest);
				// The bundle holds its region's prefab, and nothing else.
				Assert.NotNull(Singleton<AssetManager>.Instance.LoadAsset("WorldMapRegion03.prefab", false).Asset<GameObject>());
				// An asset outside the downloaded bundle comes back with a non-null Error.
				Assert.NotNull(Singleton<AssetManager>.Instance.LoadAsset("WorldMap.prefab", false).Error);
			}
		}

		[Fact]
		public void PackagesGoByPriorityAndLevelAndAFailedOneIsSkipped()
		{
			using (var game = new GameHarness()) {
				var fetched = new List<string>();
				// A line such as "GET /content/region_03: ..." is split on spaces, and its second
				// word, with the trailing colon trimmed, becomes "/content/region_03". The lock
				// keeps concurrent adds to fetched one at a time.
				game.Server.Log = line => { if (line.StartsWith("GET ")) lock (fetched) fetched.Add(line.Split(' ')[1].TrimEnd(':')); };
				((ContentPackagesMessage)game.Server.Data.Models["ContentPackages"]).packages.Add(new PackageMessage(new List<string> { "no_such_bundle" }, "broken", 0, 1));
				game.RunUntilState("Map");
				// Waiting until nothing is downloading makes the fetched list complete before it
				// is compared.
				Assert.True(PlayerLoop.RunUntil(() => Packages.IsDownloaded("region_03") && !Packages.IsDownloading(), 20));
				// The broken package is fetched between content and region_03, and its failure
				// does not stop region_03 from following it.
				Assert.Equal(new[] { "/content/content", "/content/no_such_bundle", "/content/region_03" }, fetched);
				Assert.False(Packages.IsDownloaded("broken"));
				Assert.False(Packages.IsDownloaded("region_04"));

				// Above the player's level, a package waits until it is asked for by name.
				Packages.AddPackageNameAndStartDownloading("region_04");
				// Seeing region_04 downloading and then downloaded shows that the request by name
				// starts its download.
				Assert.True(PlayerLoop.RunUntil(() => Packages.IsDownloading("region_04"), 20));
				Assert.True(PlayerLoop.RunUntil(() => Packages.IsDownloaded("region_04"), 20));
			}
		}

		[Fact]
		public void NothingIsDownloadedWithoutTheServerManifest()
		{
			using (var game = new GameHarness()) {
				// Set before the game starts, so every download request goes to a path under
				// /nowhere.
				UnityEngine.Object.FindObjectOfType<DownloadManager>().BaseUrl += "/nowhere";
				game.RunUntilState("Map");
				// Gives any download time to happen before its absence is asserted.
				PlayerLoop.RunSeconds(3);
				Assert.False(Singleton<AssetManager>.Instance.HasLoadedServerManifest);
				Assert.False(Packages.IsDownloaded("region_03"));
			}
		}

		[Fact]
		public void PushTokenGoesToTheServerAndPauseSchedulesLocalNotifications()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.True(PlayerLoop.RunUntil(() => game.Server.Calls.Contains("setDeviceToken"), 10));

				PlayerLoop.Pause(true);
				// Pausing schedules exactly one notification.
				var scheduled = Assert.Single(DeviceNotifications.Instance.Scheduled);
				Assert.Equal("Your next level is waiting.", scheduled.Message);
				Assert.Equal((int)LocalNotificationType.Lapsed, scheduled.Type);

				PlayerLoop.Pause(false);
				// Unpausing clears what the pause scheduled.
				Assert.Empty(DeviceNotifications.Instance.Scheduled);
			}
		}

		[Fact]
		public void OneNotificationATimeWinsByPriorityThenId()
		{
			using (var game = new GameHarness()) {
				// All land on the next sending window: the lower priority, then the lower id, wins;
				// one without texts is skipped.
				List<LocalNotificationMessage> notifications = ServerConstants(game).localNotifications;
				notifications.Add(new LocalNotificationMessage { notificationId = 3, notificationType = LocalNotificationType.Lapsed, interval = 90000, priority = 2, texts = new List<string> { "Later id" } });
				notifications.Add(new LocalNotificationMessage { notificationId = 4, notificationType = LocalNotificationType.Lapsed, interval = 90000, priority = 0, texts = new List<string>() });
				game.RunUntilState("Map");

				PlayerLoop.Pause(true);
				// Id 4 is skipped for its empty texts and id 3 loses, so the server's own
				// notification is the one scheduled.
				Assert.Equal("Your next level is waiting.", Assert.Single(DeviceNotifications.Instance.Scheduled).Message);

				notifications.Add(new LocalNotificationMessage { notificationId = 5, notificationType = LocalNotificationType.Lapsed, interval = 90000, priority = 1, texts = new List<string> { "Higher priority" } });
				// The restart makes the game load id 5, which has priority 1 and now beats the
				// server's own notification.
				game.Restart();
				game.RunUntilState("Map");
				PlayerLoop.Pause(true);
				Assert.Equal("Higher priority", Assert.Single(DeviceNotifications.Instance.Scheduled).Message);
			}
		}

		[Fact]
		public void NothingIsScheduledWhileNotificationsAreOff()
		{
			using (var game = new GameHarness()) {
				((AppUserInfoMessage)game.Server.Data.Models["UserInfo"]).userInfo.settings.notificationSettings.isAllLocalNotificationEnabled = false;
				// The setting is changed in the server's user info before start, so the game loads
				// notifications as switched off.
				game.RunUntilState("Map");
				PlayerLoop.Pause(true);
				Assert.Empty(DeviceNotifications.Instance.Scheduled);
			}
		}
	}
}
