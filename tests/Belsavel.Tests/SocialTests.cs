/*
 * Drives the running game through its map, dialogs and singletons to check Facebook linking and
 * logout, the lives inbox, gifts and requests, friends' leaderboards and the connect prompt at app
 * start. Each test builds a GameHarness in a using block, so that game is disposed when the test
 * ends, and the "Game" collection keeps xunit from running these tests in parallel with others of
 * that collection. Views are looked up by their path under MainCanvas, and PlayerLoop is stepped
 * until a condition holds or its limit passes, so assertions only run after the frames that load a
 * dialog. Effects on the server are read from the names of the calls it recorded, its stored data
 * and the change event messages the game sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Energy;
using Belsavel.Game;
using Belsavel.Game.UI;
using Belsavel.Levels;
using Belsavel.Social;
using Belsavel.Social.ChangeEvents;
using Belsavel.UI;
using PlayerStandIn;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>
	/// J35 (Facebook login linked to the account, logout, friends who play), J36 (send and ask for
	/// lives, the inbox) and J37 (a level's friends leaderboard), from the map. The device's
	/// Facebook account is the FB stand-in's local profile; friends, requests, gifts and scores
	/// come from the server stand-in's facebook data.
	/// </summary>
	[Collection("Game")]
	public class SocialTests
	{
		/// <summary>
		/// GameObject.Find only returns active objects, so a dialog that is hidden or closed reads
		/// as null, which is how the tests check that a dialog has gone.
		/// </summary>
		static GameObject View(string name)
		{
			return GameObject.Find("MainCanvas/" + name);
		}

		static void RunUntilShown(string name)
		{
			// Steps frames until the view exists and fails with the view's name if it has not
			// appeared within the limit of 5.
			Assert.True(PlayerLoop.RunUntil(() => View(name) != null, 5), name + " did not open");
		}

		/// <summary>A dialog that has a landscape prefab, by the name for the screen's orientation.</summary>
		static string Oriented(string name)
		{
			// For example "InboxDialog" becomes "InboxDialogLandscape" when the game is not in
			// portrait, so callers can pass the base name whatever the orientation.
			return DeviceUtils.IsGamePortraitOrientation() ? name : name + "Landscape";
		}

		static WorldMapView Map
		{
			// Looked up again on every use; if the map header is not shown, View returns null and
			// GetComponent throws.
			get { return View("WorldMapRootView").GetComponent<WorldMapView>(); }
		}

		/// <summary>The Map state, once its header is up.</summary>
		static void EnterMap(GameHarness game)
		{
			// The state alone is not enough: the header view is awaited too, then one more second
			// of frames so that work the map starts on entry runs before the test acts.
			game.RunUntilState("Map");
			RunUntilShown("WorldMapRootView");
			PlayerLoop.RunSeconds(1);
		}

		/// <summary>The map, then the connect button of its header, until the friends' leaderboard has come.</summary>
		static void ConnectFromTheMap(GameHarness game)
		{
			EnterMap(game);
			Map.OnFacebookButtonPressed();
			// The recorded call does not by itself mean the reply was applied, so the wait also
			// needs the leaderboard singleton to have its Data.
			Assert.True(PlayerLoop.RunUntil(() => game.Server.Calls.Contains("getLeaderboardProtobuf") && Singleton<LevelsLeaderboard>.Instance.Data != null, 10));
		}

		/// <summary>Lives below the maximum, counted from now, so none regenerate during the test.</summary>
		static void StartWithEnergy(GameHarness game, int energy)
		{
			// Written into the server's UserInfo model, so it only takes effect if done before the
			// game logs in; the tests call this before ConnectFromTheMap.
			UserInfoMessage info = ((IUserInfoMessage)game.Server.Data.Models["UserInfo"]).UserInfo;
			info.energy = energy;
			// The checkpoint is now, so the regeneration time starts counting at the test's start.
			info.energyLastCheckpoint = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		[Fact]
		public void ConnectLinksTheAccountAndLoadsFriendsThenLogoutUnlinksIt()
		{
			using (var game = new GameHarness()) {
				ConnectFromTheMap(game);
				RunUntilShown("FBConnectSuccessDialog");
				// The link stores the device's profile id as the account's Fbuid on the server.
				Assert.Equal(FB.LocalProfileId, game.Server.Data.Fbuid);
				// SkipWhile drops every call before the first link, and the filter keeps only
				// Facebook and leaderboard calls; "acebook" matches both "facebookProtobufLogin"
				// and "updateFacebookGameFriendsProtobuf". The order expected is link, then
				// friends update, then leaderboard.
				Assert.Equal(new[] { "facebookProtobufLogin", "updateFacebookGameFriendsProtobuf", "getLeaderboardProtobuf" },
					game.Server.Calls.SkipWhile(call => call != "facebookProtobufLogin").Where(call => call.Contains("acebook") || call.Contains("Leaderboard")));
				Assert.Equal(3, Singleton<FacebookFriendsPlayingGame>.Instance.FriendsPlayingGame.data.Count);
				Assert.NotNull(View("WorldMapRootView/_inboxGameObject"));
				Assert.Null(View("WorldMapRootView/_fbConnectGameObject"));
				// The badge shows the three waiting inbox entries, two gifts and one request.
				Assert.Equal("3", View("WorldMapRootView/_inboxCount").GetComponent<FontController>().text);

				Map.OnSettingsButtonPressed();
				RunUntilShown("SettingsDialog");
				View("SettingsDialog").GetComponent<SettingsView>().OnFacebookLogoutButtonPressed();
				// Waits for both the logout call and the emptied friends list, since the list is
				// cleared as a separate step from the call.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.Calls.Contains("facebookLogout") && !Singleton<FacebookFriendsPlayingGame>.Instance.FriendsPlayingGame.data.Any(), 10));
				// After logout the server holds an empty Fbuid, the gifts are gone and the connect
				// button is back in the header.
				Assert.Equal("", game.Server.Data.Fbuid);
				Assert.False(Singleton<FacebookHelper>.Instance.IsConnected);
				Assert.Empty(Singleton<FBGiftingModel>.Instance.AcceptAndResendGiftEntries());
				Assert.NotNull(View("WorldMapRootView/_fbConnectGameObject"));
			}
		}

		[Fact]
		public void ConnectedSessionAtStartRefreshesFriendsWithoutANewLink()
		{
			using (var game = new GameHarness()) {
				ConnectFromTheMap(game);
				// Counted before the restart, so the checks after it compare against what the
				// first connect produced.
				int links = game.Server.Calls.Count(call => call == "facebookProtobufLogin");
				int updates = game.Server.Calls.Count(call => call == "updateFacebookGameFriendsProtobuf");

				// The restart keeps the server's data, so the account is still linked when the
				// game starts again.
				game.Restart();
				EnterMap(game);
				// Exactly one more friends update, while the link count below stays the same: the
				// session at start refreshes without linking again.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.Calls.Count(call => call == "updateFacebookGameFriendsProtobuf") == updates + 1, 10));
				Assert.Equal(links, game.Server.Calls.Count(call => call == "facebookProtobufLogin"));
				// The news came with the login: the inbox has the friends' requests and gifts.
				Assert.Equal(3, Singleton<FBGiftingModel>.Instance.RequestEntries().Count + Singleton<FBGiftingModel>.Instance.AcceptAndResendGiftEntries().Count);
				Assert.NotNull(View("WorldMapRootView/_inboxGameObject"));
			}
		}

		[Fact]
		public void ConnectFailsWithoutAnAccountOrWhenTheServerCannotLink()
		{
			using (var game = new GameHarness()) {
				EnterMap(game);
				// An empty user id means the device has no account; the failure dialog must appear
				// without the server ever being asked to link.
				FB.UserId = "";
				Map.OnFacebookButtonPressed();
				RunUntilShown("FBConnectFailedDialog");
				Assert.DoesNotContain("facebookProtobufLogin", game.Server.Calls);
				Assert.False(Singleton<FacebookHelper>.Instance.IsConnected);

				// With an account but no server, the SDK session is closed again.
				View("FBConnectFailedDialog").GetComponent<Dialog>().Hide();
				PlayerLoop.RunSeconds(0.5f);
				FB.UserId = FB.LocalProfileId;
				// With the server stopped the link cannot be made; the wait allows up to 30
				// because the failure only shows after the request fails.
				game.Server.Stop();
				Map.OnFacebookButtonPressed();
				Assert.True(PlayerLoop.RunUntil(() => View("FBConnectFailedDialog") != null, 30), "no failure dialog");
				Assert.False(Singleton<FacebookHelper>.Instance.IsConnected);
				// The Fbuid stays empty because no link reached the server.
				Assert.Equal("", game.Server.Data.Fbuid);
			}
		}

		[Fact]
		public void InboxAcceptsAGiftAndSendsLivesToChosenFriends()
		{
			using (var game = new GameHarness()) {
				// Three lives, below the maximum, so accepting a gift has room to add one.
				StartWithEnergy(game, 3);
				ConnectFromTheMap(game);
				Map.OnInboxButtonPressed();
				RunUntilShown(Oriented("InboxDialog"));
				PlayerLoop.RunSeconds(1);
				InboxRowView[] rows = View(Oriented("InboxDialog")).GetComponentsInChildren<InboxRowView>();
				Assert.Equal(3, rows.Length);
				// Newest first: Chloe's gift, Ada's gift, then Ben's request.
				Assert.Equal("Chloe Marsh sent you a life!", Text(rows[0], "_text"));
				Assert.Equal("Ben Okafor needs a life!", Text(rows[2], "_text"));

				// Accepting the newest gift takes energy from 3 to 4 and sends one
				// collect-and-resend event naming gift-2 and its sender, profile 1004; the server
				// then keeps one of its two received gifts.
				rows[0].OnAcceptAndSendButtonTapped();
				Assert.Equal(4, Singleton<EnergyManager>.Instance.Energy());
				CollectAndResendGiftChangeEventMessage collected = game.Sent<CollectAndResendGiftChangeEventMessage>().Single();
				Assert.Equal(new[] { "gift-2" }, collected.giftIds);
				Assert.Equal(new[] { "1004" }, collected.profileIds);
				Assert.Single(((NewsMessage)game.Server.Data.FacebookModels["News"]).receivedGifts);

				View(Oriented("InboxDialog")).GetComponent<InboxView>().OnSendLivesButtonTapped();
				RunUntilShown(Oriented("SendLivesDialog"));
				PlayerLoop.RunSeconds(1);
				SocialView picker = View(Oriented("SendLivesDialog")).GetComponent<SocialView>();
				// Chloe was sent a life back: Ada and Ben are offered, by name.
				SocialRowView[] friends = picker.GetComponentsInChildren<SocialRowView>();
				// The friend whose gift was just sent back is not offered again, leaving two of
				// the three friends.
				Assert.Equal(2, friends.Length);
				Program.Tap(View(Oriented("SendLivesDialog") + "/_selectAllToggle"));
				Program.Tap(View(Oriented("SendLivesDialog") + "/_sendButton"));
				SendGiftChangeEventMessage sent = game.Sent<SendGiftChangeEventMessage>().Single();
				// Sorted so the check does not depend on the order the picker sends the ids in.
				Assert.Equal(new[] { "1002", "1003" }, sent.toProfileIds.OrderBy(id => id));
				Assert.Equal(AppConstants.Instance.GiftItemId(), sent.giftItemId);
			}
		}

		[Fact]
		public void GiftIsRefusedAtFullEnergyOrPastTheDailyLimitAndARequestIsAnswered()
		{
			using (var game = new GameHarness()) {
				ConnectFromTheMap(game);
				// No StartWithEnergy here, so the player starts at full energy and the gift must
				// be refused.
				Assert.Equal(Singleton<EnergyManager>.Instance.MaxEnergy(), Singleton<EnergyManager>.Instance.Energy());
				// The controller is built directly from a gift id, without the inbox view, to call
				// its accept path alone.
				var gift = new InboxRowController { giftId = "gift-1" };
				gift.AcceptAndSend();
				RunUntilShown("MessageDialog");
				// After the refusal both gifts are still waiting, so the refused gift was not
				// consumed.
				Assert.Equal(2, Singleton<FBGiftingModel>.Instance.AcceptAndResendGiftEntries().Count);

				// Lowering energy by two removes the full-energy reason, so only the daily count
				// can refuse the next accept.
				Singleton<EnergyManager>.Instance.AddToEnergy(-2, false);
				// Five redemptions recorded at the current time fill the day's count, which the
				// next accept is expected to respect.
				for (int i = 0; i < 5; i++) {
					Singleton<SocialGiftManager>.Instance.SaveGiftRedemptionTime((int)TimeUtils.UnixTime);
				}
				gift.AcceptAndSend();
				Assert.Equal(2, Singleton<FBGiftingModel>.Instance.AcceptAndResendGiftEntries().Count);
				// Energy stays two below the maximum because the refused gift added nothing.
				Assert.Equal(Singleton<EnergyManager>.Instance.MaxEnergy() - 2, Singleton<EnergyManager>.Instance.Energy());

				// Answering the request sends one event with its id and the asker's profile, 1003,
				// and removes it both locally and from the server's news.
				new InboxRowController { requestId = "request-1", isRequest = true }.AcceptRequest();
				Assert.Empty(Singleton<FBGiftingModel>.Instance.RequestEntries());
				AcceptRequestChangeEventMessage accepted = game.Sent<AcceptRequestChangeEventMessage>().Single();
				Assert.Equal(new[] { "request-1" }, accepted.requestIds);
				Assert.Equal(new[] { "1003" }, accepted.profileIds);
				Assert.Empty(((NewsMessage)game.Server.Data.FacebookModels["News"]).receivedRequests);
			}
		}

		[Fact]
		public void AskingAFriendForLivesTakesThemOffTheList()
		{
			using (var game = new GameHarness()) {
				ConnectFromTheMap(game);
				// Opens the ask-for-lives dialog directly rather than through a map button.
				SocialDialogHelper.ShowDialogWithType(SocialDialogType.AskForLives, ViewPresentation.Immediate);
				RunUntilShown(Oriented("RequestLivesDialog"));
				PlayerLoop.RunSeconds(1);
				// By name: Ada, Ben, Chloe.
				SocialRowView[] friends = View(Oriented("RequestLivesDialog")).GetComponentsInChildren<SocialRowView>();
				Assert.Equal(3, friends.Length);
				// Rows are in name order, so index 1 is the friend with profile 1003; only that
				// friend's checkbox is ticked.
				Program.Tap(friends[1].transform.Find("_checkbox").gameObject);
				Program.Tap(View(Oriented("RequestLivesDialog") + "/_sendButton"));
				SendRequestChangeEventMessage asked = game.Sent<SendRequestChangeEventMessage>().Single();
				Assert.Equal(new[] { "1003" }, asked.toProfileIds);
				// The friend just asked drops out of the requestable list, while the other two
				// remain in name order.
				Assert.Equal(new[] { "Ada Lind", "Chloe Marsh" }, Singleton<FacebookFriendsPlayingGame>.Instance.RequestableFriends(50).Select(friend => friend.Fullname));
			}
		}

		[Fact]
		public void LevelStartShowsTheFriendsLeaderboardOnceConnected()
		{
			using (var game = new GameHarness()) {
				// A player with no notices waiting over the map.
				game.Server.Data.Models.Remove("DisplayNotices");
				EnterMap(game);
				LevelsLeaderboardView board = OpenLevelStart(1);
				// Before connecting, the level start dialog shows its connect view in place of the
				// leaderboard.
				Assert.NotNull(View(Oriented("LevelStartDialog") + "/_leaderboardView/_fbConnectView"));
				Assert.Null(View(Oriented("LevelStartDialog") + "/_leaderboardView/_leaderboardView"));

				// Connecting from inside the dialog swaps the connect view for the leaderboard
				// view once the leaderboard data has come.
				board.FBConnectButtonPressed();
				Assert.True(PlayerLoop.RunUntil(() => game.Server.Calls.Contains("getLeaderboardProtobuf") && Singleton<LevelsLeaderboard>.Instance.Data != null, 10));
				Assert.NotNull(View(Oriented("LevelStartDialog") + "/_leaderboardView/_leaderboardView"));
				Assert.Null(View(Oriented("LevelStartDialog") + "/_leaderboardView/_fbConnectView"));

				// The connect ends with its success dialog: closing both, the node opens a new start dialog.
				View("FBConnectSuccessDialog").GetComponent<Dialog>().Hide();
				View(Oriented("LevelStartDialog")).GetComponent<Dialog>().Hide();
				// Both dialogs must be gone before reopening, or OpenLevelStart could find the old
				// start dialog instead of a new one.
				Assert.True(PlayerLoop.RunUntil(() => View(Oriented("LevelStartDialog")) == null && View("FBConnectSuccessDialog") == null, 5));
				board = OpenLevelStart(1);
				// Level 1: Ada 1500, the player 1200, Chloe 1100, Ben 900; first names only.
				string[][] rows = board.GetComponentsInChildren<LevelsLeaderboardItemView>()
					.Select(row => new[] { "_place", "_name", "_score" }.Select(field => Text(row, field)).ToArray()).ToArray();
				Assert.Equal(4, rows.Length);
				Assert.Equal(new[] { "1", "Ada", "1500" }, rows[0]);
				// The player's own row is labelled "Me" and ranked between friends by score.
				Assert.Equal(new[] { "2", "Me", "1200" }, rows[1]);
				Assert.Equal(new[] { "4", "Ben", "900" }, rows[3]);
				// Both friends whose furthest level is 2 are returned by their Fbuids; sorted so
				// the order they come in does not matter.
				Assert.Equal(new[] { "100000000000003", "100000000000004" }, Singleton<LevelsLeaderboard>.Instance.FbuidsForFurthestLevel(2).OrderBy(id => id));
			}
		}

		/// <summary>The friends standing on a level's node of the map.</summary>
		static LevelsLeaderboardMapItemView[] FriendsOn(int levelId)
		{
			// Single throws unless exactly one map node has that level id, so a missing node fails
			// the test.
			return UnityEngine.Object.FindObjectsOfType<WorldMapNode>().Single(node => node.levelId == levelId).GetComponentsInChildren<LevelsLeaderboardMapItemView>();
		}

		[Fact]
		public void FriendsStandOnTheNodesOfTheirFurthestLevelsUntilLogout()
		{
			using (var game = new GameHarness()) {
				EnterMap(game);
				// Before any connect no friend stands on level 2.
				Assert.Empty(FriendsOn(2));
				ConnectFromTheMap(game);
				// Ada's furthest level is 3, Ben's and Chloe's 2.
				Assert.True(PlayerLoop.RunUntil(() => FriendsOn(2).Length == 2 && FriendsOn(3).Length == 1, 5));
				Assert.Empty(FriendsOn(1));

				// Settings are opened through the controller here, not through the map's settings
				// button.
				SettingsViewController.Present(new SettingsViewController());
				RunUntilShown("SettingsDialog");
				View("SettingsDialog").GetComponent<SettingsView>().OnFacebookLogoutButtonPressed();
				// Logout clears the friend markers from both nodes.
				Assert.True(PlayerLoop.RunUntil(() => FriendsOn(2).Length == 0 && FriendsOn(3).Length == 0, 10));
			}
		}

		[Fact]
		public void AppStartPromptOffersTheConnectEveryThirdStart()
		{
			using (var game = new GameHarness()) {
				// No display notice offers the connect over the map.
				game.Server.Data.Models.Remove("DisplayNotices");
				// Each pass is one app start; the restarts keep the server's data, so the prompt's
				// start count carries across them.
				for (int start = 1; start <= 3; start++) {
					if (start > 1) {
						game.Restart();
					}
					EnterMap(game);
					PlayerLoop.RunSeconds(1);
					// The connect dialog is expected only on the third start and must be absent on
					// the first two.
					Assert.Equal(start == 3, View("FBConnectDialog") != null);
				}
			}
		}

		[Fact]
		public void AppStartPromptOnceConnectedFollowsItsTimerIntervalAndHistory()
		{
			using (var game = new GameHarness()) {
				game.Server.Data.Models.Remove("DisplayNotices");
				ConnectFromTheMap(game);

				// Never shown: the timer is due. Invites are off, so lives are offered.
				game.Restart();
				EnterMap(game);
				RunUntilShown(Oriented("SendLivesDialog"));
				View(Oriented("SendLivesDialog")).GetComponent<Dialog>().Hide();

				// The second connected start: neither the interval (3 starts) nor the day has come.
				game.Restart();
				EnterMap(game);
				PlayerLoop.RunSeconds(1);
				// Neither prompt dialog may appear on this start.
				Assert.Null(View(Oriented("SendLivesDialog")));
				Assert.Null(View(Oriented("InboxDialog")));

				// The third: a request waits and the inbox was not offered lately, so the inbox.
				game.Restart();
				EnterMap(game);
				// Only the inbox is offered on the third start, not the send-lives dialog.
				RunUntilShown(Oriented("InboxDialog"));
				Assert.Null(View(Oriented("SendLivesDialog")));
			}
		}

		static LevelsLeaderboardView OpenLevelStart(int levelId)
		{
			// Taps the level's node through the regions controller, then waits for the start
			// dialog and one second more so its leaderboard view is built before it is returned.
			UnityEngine.Object.FindObjectOfType<WorldMapRegionsController>().OnLevelNodeTapped(levelId);
			RunUntilShown(Oriented("LevelStartDialog"));
			PlayerLoop.RunSeconds(1);
			return View(Oriented("LevelStartDialog")).GetComponentInChildren<LevelsLeaderboardView>();
		}

		static string Text(Component row, string field)
		{
			// Reads a private instance field by reflection; if the type has no field of that name
			// GetField returns null and GetValue throws, and the cast throws if the field is not a
			// FontController.
			var label = (FontController)row.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(row);
			return label.text;
		}
	}
}
