/*
 * Checks the start and the change-event path: login and model loading, back-to-back requests,
 * login retry after a failure, and sending change events on the timer. It also covers caching
 * unsent events across a restart and settling a batch only on the reply to its carrier. The last
 * cases are requeueing after a transport error, versions after the server moved ahead, and the
 * reset after a refusal. Each test steers the harness's server (stop, start, reject, version) and
 * watches two queues: ChangeEventController's ChangeEvents, waiting to go, and
 * PendingChangeEvents, attached to a request. Handlers added to static events are removed in
 * finally blocks, so later tests in the collection do not see them.
 */
using System.IO;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Game;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>J1–J3: the start, login and game context, change events, from the Player's start.</summary>
	[Collection("Game")]
	public class StartTests
	{
		static ChangeEventController Events
		{
			// Found in the scene on each access rather than kept, so each use reads the controller
			// present at that moment.
			get { return Object.FindObjectOfType<ChangeEventController>(); }
		}

		[Fact]
		public void StartLogsInLoadsTheModelsAndEntersTheMap()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Assert.Contains("login", game.Server.Calls);
				Assert.True(Singleton<StormAPI>.Instance.IsLoggedIn);
				Assert.True(Singleton<UserInfo>.Instance.IsAvailable());
				// Level 2 is what the server's data holds when no test changes it.
				Assert.Equal(2, Singleton<UserInfo>.Instance.Level);
				Assert.NotNull(Singleton<AppLevelDataDictionary>.Instance[1]);
			}
		}

		[Fact]
		public void SecondBlockingCallWaitsForTheFirst()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				System.Func<int> applied = () => game.Server.Calls.Count(call => call == "applyChanges");
				int before = applied();
				Singleton<StormAPI>.Instance.PerformRequest(new ApplyChangesMessage());
				Singleton<StormAPI>.Instance.PerformRequest(new ApplyChangesMessage());
				// Both requests must reach the server; the count would stop at before + 1 if the
				// second one were dropped.
				Assert.True(PlayerLoop.RunUntil(() => applied() == before + 2, 10));
			}
		}

		[Fact]
		public void FailedLoginIsRetriedAfterABackOff()
		{
			using (var game = new GameHarness()) {
				// The server is stopped before the first frame, so the first login attempt fails.
				game.Server.Stop();
				int errors = 0;
				StormAPI.APIRequestCallback count = (request, response) => errors++;
				LoginController.OnLoginError += count;
				try {
					Assert.True(PlayerLoop.RunUntil(() => errors == 1, 30));
					// Three more seconds with no second error show the retry is not immediate.
					PlayerLoop.RunSeconds(3);
					Assert.Equal(1, errors);
					game.Server.Start();
					game.RunUntilState("Map");
					// After the server restarts, the retry logs in without raising another error.
					Assert.Equal(1, errors);
				}
				finally {
					LoginController.OnLoginError -= count;
				}
			}
		}

		[Fact]
		public void ChangeEventIsSentOnTheTimerAndAcknowledged()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				// No flush here: the controller's own timer sends the event within the 25 allowed.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count == 1, 25));
				PlayerLoop.RunSeconds(1);
				Assert.IsType<SoundSettingsChangeEventMessage>(game.Server.ChangeEvents.First().message);
				// The server's version moves to 11 with this one event.
				Assert.Equal(11u, game.Server.Data.ChangeEventVersion);
				// Both queues empty: the event was sent and its reply settled it.
				Assert.True(Events.ChangeEvents.IsEmpty);
				Assert.True(Events.PendingChangeEvents.IsEmpty);
			}
		}

		[Fact]
		public void UnsentEventsAreCachedAndSentAfterARestart()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				// Restarting before the timer sends; the event must survive in changeEvents.pb
				// under the data path.
				game.Restart();
				Assert.True(File.Exists(Path.Combine(game.DataPath, "changeEvents.pb")));
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count == 1, 60));
				Assert.False(((SoundSettingsChangeEventMessage)game.Server.ChangeEvents.First().message).settingsMessage.isMusicSoundEnabled);
			}
		}

		[Fact]
		public void OnlyTheRequestCarryingTheBatchSettlesIt()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				var carrier = new ApplyChangesMessage();
				// Attaching the queued events to this request moves them from ChangeEvents to
				// PendingChangeEvents.
				Events.PiggybackChangeEventsOntoRequestMessage(carrier);
				Assert.False(Events.PendingChangeEvents.IsEmpty);

				// Replies to a request that did not carry the batch, success or error, leave it
				// pending.
				Events.HandleAPIRequestSuccess(new SetDeviceTokenMessage(), new ResponseMessage());
				Events.HandleAPIRequestError(new SetDeviceTokenMessage(), new ResponseMessage());
				Assert.False(Events.PendingChangeEvents.IsEmpty);
				Assert.True(Events.ChangeEvents.IsEmpty);

				Events.HandleAPIRequestSuccess(carrier, new ResponseMessage());
				Assert.True(Events.PendingChangeEvents.IsEmpty);
			}
		}

		[Fact]
		public void EventsAreRequeuedOnATransportError()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				game.Server.Stop();
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				// Flushed with the server down; after 3 s the event is back in the queue.
				Events.FlushChangeEvents();
				PlayerLoop.RunSeconds(3);
				Assert.False(Events.ChangeEvents.IsEmpty);
				game.Server.Start();
				Events.FlushChangeEvents();
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count == 1, 10));
			}
		}

		[Fact]
		public void EventsAddedAfterTheServerMovedAheadAreCachedUnderTheirOwnVersions()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				// The player's other device has had two events applied; the next reply says so.
				game.Server.Data.ChangeEventVersion += 2;
				Singleton<StormAPI>.Instance.PerformRequest(new ApplyChangesMessage());
				// The client takes its next version from the reply, so the event queued below is
				// numbered 13.
				Assert.True(PlayerLoop.RunUntil(() => Events.ChangeEvents.NextChangeEventVersion == 13, 10));
				Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
				game.Restart();
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Count == 1, 60));
				// The cached event keeps version 13 through the restart.
				Assert.Equal(13u, game.Server.ChangeEvents.First().version);
			}
		}

		[Fact]
		public void RefusedEventsRaiseASyncErrorAndResetTheQueue()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				bool syncError = false;
				StormAPI.APIRequestCallback handler = (request, response) => syncError = true;
				ChangeEventController.OnSyncError += handler;
				try {
					game.Server.RejectNextChangeEvents = "refused by the test";
					Singleton<UserInfo>.Instance.MusicSoundEnabled = false;
					Events.FlushChangeEvents();
					Assert.True(PlayerLoop.RunUntil(() => syncError, 10));
					Assert.True(Events.ChangeEvents.IsEmpty);
					// After the refusal the queue is cleared and the next version is one past the
					// server's.
					Assert.Equal(game.Server.Data.ChangeEventVersion + 1, Events.ChangeEvents.NextChangeEventVersion);
				}
				finally {
					ChangeEventController.OnSyncError -= handler;
				}
			}
		}
	}
}
