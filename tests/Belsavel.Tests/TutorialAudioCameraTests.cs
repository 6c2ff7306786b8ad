/*
 * Exercises tutorials, audio, camera and touch, and the settings dialog from a started game.
 * Tutorial tests call TutorialManager's handlers through Program.Send and close each step's
 * dialog. They then read the steps the server received as progress events. Audio tests register
 * clips before the start and look for AudioSource children under AudioController, named after the
 * clips. Camera tests run drag and pinch scripts through Program.Run and check CameraController's
 * position and state. Settings tests open the dialog from the world map header and tap its parts.
 */
using System.Linq;
using Belsavel.Actions;
using Belsavel.Audio;
using Belsavel.CameraTools;
using Belsavel.InputHandling;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Game;
using Belsavel.Social;
using Belsavel.Tutorials;
using Belsavel.UI;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	/// <summary>
	/// J11 (tutorials from the "Tutorials" model), J12 (audio), J13 (camera and touch), J38 (settings).
	/// </summary>
	[Collection("Game")]
	public class TutorialAudioCameraTests
	{
		static GameObject View(string name)
		{
			return GameObject.Find("MainCanvas/" + name);
		}

		/// <summary>The tutorial's dialog is shown; the player closes it with its close button (the Player's send).</summary>
		static void CloseTutorialDialog()
		{
			// Waits for the dialog, hides it, then waits until it is gone, so each call steps
			// through one dialog.
			Assert.True(PlayerLoop.RunUntil(() => View("TutorialDialog") != null, 5), "no tutorial dialog");
			Program.Send(View("TutorialDialog"), "Dialog.Hide");
			Assert.True(PlayerLoop.RunUntil(() => View("TutorialDialog") == null, 5), "the tutorial dialog stays");
		}

		static int[] ProgressSteps(GameHarness game)
		{
			// Step ids from every progress event the server holds, in its list order.
			return game.Server.ChangeEvents.Select(e => e.message).OfType<TutorialProgressUpdatedChangeEventMessage>().Select(e => e.stepId).ToArray();
		}

		static void SetServerProgress(GameHarness game, int tutorialId, int stepId, TutorialProgressState state)
		{
			// Replaces the server's whole TutorialProgress model with one entry; call it before
			// the start to seed saved progress.
			var progress = new UserTutorialProgressDictionaryMessage();
			progress.data[tutorialId] = new UserTutorialProgressMessage { tutorialId = tutorialId, stepId = stepId, State = state };
			game.Server.Data.Models["TutorialProgress"] = progress;
		}

		/// <summary>The tutorial manager's handlers, as the Player's send calls them on its singleton.</summary>
		static void SendTutorials(string method, params string[] arguments)
		{
			// The frame after the send lets the handler's effects show before the caller checks.
			Program.Send(GameObject.Find("Singletons/(singleton) Belsavel.Tutorials.TutorialManager"), "TutorialManager." + method, arguments);
			PlayerLoop.RunFrame();
		}

		static bool Reported<T>(GameHarness game)
		{
			// Waits up to 30 without flushing, so it relies on the timer; returns the result for
			// the caller to assert.
			return PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Any(e => e.message is T), 30);
		}

		#region J11 Tutorials

		[Fact]
		public void TutorialPlaysItsStepsAndReportsProgressAndCompletion()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				// Tutorial 1 has three dialog steps, reported as 10, 20 and 30.
				SendTutorials("PlayTutorial", "1");
				Assert.True(TutorialManager.Instance.IsUserInTutorial());

				CloseTutorialDialog();
				CloseTutorialDialog();
				CloseTutorialDialog();
				Assert.True(PlayerLoop.RunUntil(() => !TutorialManager.Instance.IsUserInTutorial(), 5));

				Assert.True(Reported<TutorialCompletedChangeEventMessage>(game));
				Assert.Equal(new[] { 10, 20, 30 }, ProgressSteps(game));
				// A completed tutorial is refused when played again.
				Assert.False(TutorialManager.Instance.PlayTutorial(1));
			}
		}

		[Fact]
		public void TutorialProgressIsSavedForAPlayerWhoHasNoneYet()
		{
			using (var game = new GameHarness()) {
				// With no TutorialProgress model the player starts with no saved progress, and
				// progress is still reported.
				game.Server.Data.Models.Remove("TutorialProgress");
				game.RunUntilState("Map");
				SendTutorials("PlayTutorial", "1");
				CloseTutorialDialog();
				CloseTutorialDialog();
				CloseTutorialDialog();
				Assert.True(Reported<TutorialCompletedChangeEventMessage>(game));
				Assert.Equal(new[] { 10, 20, 30 }, ProgressSteps(game));
				Assert.False(TutorialManager.Instance.PlayTutorial(1));
			}
		}

		[Fact]
		public void TutorialResumesAfterARestartFromTheLastCheckpointReached()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				SendTutorials("PlayTutorial", "1");
				CloseTutorialDialog();
				// Waiting for step 20's report makes it the checkpoint the restart resumes from.
				Assert.True(PlayerLoop.RunUntil(() => ProgressSteps(game).Contains(20), 30));

				game.Restart();
				game.RunUntilState("Map");
				SendTutorials("PlayTutorial", "1");
				CloseTutorialDialog();
				CloseTutorialDialog();
				Assert.True(Reported<TutorialCompletedChangeEventMessage>(game));
				// Resumed at 20, two dialogs remain and 20 is reported a second time, giving 10,
				// 20, 20, 30.
				Assert.Equal(new[] { 10, 20, 20, 30 }, ProgressSteps(game));
			}
		}

		[Fact]
		public void TutorialsThatCannotPlayAreRefused()
		{
			using (var game = new GameHarness()) {
				// Saved before the start as started at step 99.
				SetServerProgress(game, 1, 99, TutorialProgressState.Started);
				game.RunUntilState("Map");
				// Unknown id.
				SendTutorials("PlayTutorial", "7");
				Assert.False(TutorialManager.Instance.IsUserInTutorial());
				// Saved at a step the tutorial no longer has: it stops, and counts as skipped.
				SendTutorials("PlayTutorial", "1");
				Assert.False(TutorialManager.Instance.IsUserInTutorial());
				Assert.True(Reported<TutorialSkippedChangeEventMessage>(game));
				Assert.False(TutorialManager.Instance.PlayTutorial(1));
			}
		}

		[Fact]
		public void SkippedTutorialIsNotPlayedAgainAndAReplayReportsOnce()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				TutorialManager tutorials = TutorialManager.Instance;
				int completions = 0;
				System.Action<int> count = id => completions++;
				TutorialManager.TutorialComplete += count;
				try {
					SendTutorials("PlayTutorial", "1");
					Assert.True(PlayerLoop.RunUntil(() => View("TutorialDialog") != null, 5));
					// A second tutorial waits for the current one.
					Assert.False(tutorials.PlayTutorial(1));
					PlayerLoop.RunSeconds(1);
					// The debug handler skips the running tutorial; a skipped event follows, and
					// the tutorial then refuses to replay.
					SendTutorials("DebugSkipCurrentTutorial");
					Assert.False(tutorials.IsUserInTutorial());
					Assert.True(Reported<TutorialSkippedChangeEventMessage>(game));
					SendTutorials("PlayTutorial", "1");
					Assert.False(tutorials.IsUserInTutorial());
					// The skipped step's dialog goes with it.
					Assert.True(PlayerLoop.RunUntil(() => View("TutorialDialog") == null, 5));

					// Played again from its second checkpoint: one completion.
					SendTutorials("DebugPlayTutorial", "1", "20");
					CloseTutorialDialog();
					CloseTutorialDialog();
					Assert.True(PlayerLoop.RunUntil(() => !tutorials.IsUserInTutorial(), 5));
					// TutorialComplete fired once, and the server has exactly one completed event.
					Assert.Equal(1, completions);
					Assert.True(Reported<TutorialCompletedChangeEventMessage>(game));
					Assert.Single(game.Server.ChangeEvents, e => e.message is TutorialCompletedChangeEventMessage);
				}
				finally {
					TutorialManager.TutorialComplete -= count;
				}
			}
		}

		#endregion

		#region J12 Audio

		/// <summary>The game's sound clips, as its Resources would hold them.</summary>
		static void RegisterClips(params string[] names)
		{
			foreach (string name in names) {
				// Registered before the harness starts, so the controller can load each clip by
				// name.
				Resources.Register(name, new AudioClip { name = name, samples = 44100 });
			}
		}

		static AudioSource Node(string name)
		{
			Transform node = AudioController.Instance.transform.Find(name);
			// Null when no child of that name exists, as when a sound has not been played.
			return node == null ? null : node.GetComponent<AudioSource>();
		}

		static void SetServerSound(GameHarness game, bool music, bool effects)
		{
			var user = (AppUserInfoMessage)game.Server.Data.Models["UserInfo"];
			// Sets the saved sound settings the server returns at login.
			user.userInfo.settings.soundSettings.isMusicSoundEnabled = music;
			user.userInfo.settings.soundSettings.isEffectsSoundEnabled = effects;
		}

		[Fact]
		public void MapMusicLoopsAndTheSettingsButtonsClick()
		{
			RegisterClips("bg_worldmap", "sfx_button_click");
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				// The music plays on the child named music_source, looping at full volume.
				Assert.True(PlayerLoop.RunUntil(() => Node("music_source") != null && Node("music_source").isPlaying, 5), "no map music");
				AudioSource music = Node("music_source");
				Assert.Equal("bg_worldmap", music.clip.name);
				Assert.True(music.loop);
				Assert.Equal(1f, music.volume);

				OpenSettings();
				Program.Tap(Part("_faqButton"));
				// The click's source is named after its clip with a .wav suffix.
				Assert.True(PlayerLoop.RunUntil(() => Node("source_sfx_button_click.wav") != null && Node("source_sfx_button_click.wav").isPlaying, 5), "no click");
			}
		}

		[Fact]
		public void SoundSettingsFromTheServerSetTheVolumes()
		{
			RegisterClips("bg_worldmap", "sfx_click");
			using (var game = new GameHarness()) {
				SetServerSound(game, false, false);
				game.RunUntilState("Map");
				PlayerLoop.RunSeconds(1);
				Assert.Equal(0f, AudioController.Instance.MasterVolumeMusic);
				Assert.Equal(0f, Node("music_source").volume);
				// With effects off, PlaySFX below creates no source node.
				Assert.Equal(0f, AudioController.Instance.MasterVolumeSFX);
				AudioController.Instance.PlaySFX("sfx_click");
				Assert.Null(Node("source_sfx_click"));
			}
			// The music setting is kept on the device for the next start.
			Assert.Equal(0f, PlayerPrefs.GetFloat("MasterVolumeMusic", 1f));
		}

		[Fact]
		public void SettingsTogglesClickOnlyForTouchesAndRepeatsAreSpaced()
		{
			RegisterClips("sfx_toggle_on", "sfx_toggle_off", "sfx_pop");
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				// The dialog switches its toggles on from the settings as it opens: silently.
				OpenSettings();
				// Opening sets the toggle on without a sound; a tap turns it off and plays
				// sfx_toggle_off.
				Assert.True(Part("_hintsToggle").GetComponent<Toggle>().isOn);
				Assert.Null(Node("source_sfx_toggle_on.wav"));
				Program.Tap(Part("_hintsToggle"));
				PlayerLoop.RunSeconds(0.5f);
				Assert.NotNull(Node("source_sfx_toggle_off.wav"));

				// Counts children named source_sfx_pop, one per pop played.
				int Pops() { return AudioController.Instance.transform.Cast<Transform>().Count(t => t.name == "source_sfx_pop"); }
				AudioController.Instance.PlaySFXNoOverlap("sfx_pop", 10);
				PlayerLoop.RunFrame();
				// The second call, one frame after the first, plays nothing; the third, 0.5 s
				// later, plays. With an argument of 10, the gap lies between one frame and half a
				// second.
				AudioController.Instance.PlaySFXNoOverlap("sfx_pop", 10);
				Assert.Equal(1, Pops());
				PlayerLoop.RunSeconds(0.5f);
				AudioController.Instance.PlaySFXNoOverlap("sfx_pop", 10);
				Assert.Equal(2, Pops());
			}
		}

		#endregion

		#region J13 Camera and touch

		/// <summary>The main camera over the board, as the Player's scene has it.</summary>
		static CameraController BoardCamera()
		{
			// The camera is found by its scene name, "Main Camera".
			return GameObject.Find("Main Camera").GetComponent<CameraController>();
		}

		[Fact]
		public void OneFingerDragOnTheGroundPansTheCameraTheOtherWay()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				Vector3 before = BoardCamera().transform.position;
				Program.Run("drag Ground 3,0,2");
				Vector3 moved = BoardCamera().transform.position - before;
				// Dragging the ground by (3, 0, 2) moves the camera by (−3, 0, −2).
				Assert.True(Vector3.Distance(new Vector3(-3, 0, -2), moved) < 0.01f, moved.ToString());
			}
		}

		[Fact]
		public void PinchZoomsTheBoardCameraOut()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				CameraController controller = BoardCamera();
				int started = 0, ended = 0;
				// Counters for the move events; the finally block removes them whatever the pinch
				// does.
				System.Action start = () => started++, end = () => ended++;
				CameraController.OnCamerMoveStarted += start;
				CameraController.OnCamerMoveEnded += end;
				try {
					Program.Run("pinch 0.5");
				}
				finally {
					CameraController.OnCamerMoveStarted -= start;
					CameraController.OnCamerMoveEnded -= end;
				}
				// Fingers 135 px closer (half of 270) on a 1920x1080 screen: back along the view by 135 / 1.1 * 0.05.
				Vector3 position = controller.transform.position;
				// From (0, 20, −20), a shift of 135 / 1.1 × 0.05 ≈ 6.14 along a 45° view changes y
				// and z by about 4.34 each, giving y ≈ 24.34 and z ≈ −24.34.
				Assert.InRange(position.y, 24.3f, 24.4f);
				Assert.InRange(position.z, -24.4f, -24.3f);
				Assert.Equal(1, started);
				Assert.Equal(1, ended);
			}
		}

		[Fact]
		public void CentringGlidesToTheTransformAndADragFreesTheCamera()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				CameraController controller = BoardCamera();
				GameObject well = new GameObject("Well");
				well.transform.position = new Vector3(10, 0, 10);
				// Executing the action switches the camera to CameraStateCenter.
				new GameActionCenterCameraOnTransform(well.transform).Execute();
				Assert.IsType<CameraStateCenter>(controller.GetCurrentState());
				PlayerLoop.RunSeconds(3);
				// After 3 s the camera sits at the target plus (0, 20, −20), that is (10, 20,
				// −10).
				Assert.True(Vector3.Distance(new Vector3(10, 20, -10), controller.transform.position) < 0.05f, controller.transform.position.ToString());

				Program.Run("drag Ground 1,0,0");
				// A drag replaces the centring state with plane locomotion.
				Assert.IsType<CameraStatePlaneLocomotion>(controller.GetCurrentState());
			}
		}

		[Fact]
		public void TouchesRejectedByAValidatorDoNotMoveTheCamera()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				CameraController controller = BoardCamera();
				TouchInput.Instance.touchValidators.Add(new GameObject("validator").AddComponent<RejectAll>());
				Program.Run("pinch 0.5");
				Program.Run("drag Ground 3,0,2");
				// Neither gesture moved the camera from its start position of (0, 20, −20).
				Assert.Equal(new Vector3(0, 20, -20), controller.transform.position);
			}
		}

		class RejectAll : TouchValidator
		{
			/// <summary>
			/// Rejects every touch point, so no gesture gets through.
			/// </summary>
			public override bool IsTouchValid(Vector2 point) { return false; }
		}

		[Fact]
		public void TappingASelectableRunsItsActionAndAHighlightGoesOnTouch()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				GameObject panel = new GameObject("panel");
				GameObject well = new GameObject("Well", typeof(TappableObject), typeof(SelectableObject));
				// When the well is selected, the action sets the panel's CanvasGroup alpha and
				// interactable.
				well.AddComponent<PerformActionOnSelectedBehaviour>().Action = new GameActionSetCanvasGroupProperties(new[] { panel }) { alpha = 0.5f, interactable = false };
				// A frame passes after the components are added, before the tap.
				PlayerLoop.RunFrame();
				Program.Tap(well);
				Assert.True(SelectionManager.Instance.IsSelected(well));
				Assert.Equal(0.5f, panel.GetComponent<CanvasGroup>().alpha);
				SelectionManager.Instance.Deselect();
				// Deselecting restores alpha 1 and makes the panel interactable again.
				Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);
				Assert.True(panel.GetComponent<CanvasGroup>().interactable);

				// The highlight adds an arrow view. Tapping the ground removes both the arrow
				// behaviour and the view.
				new GameActionHighlightTransform(well.transform).Execute();
				Assert.True(PlayerLoop.RunUntil(() => View("BouncingArrowView") != null, 5), "no arrow");
				Program.Tap(GameObject.Find("Ground"));
				Assert.Null(well.GetComponent<Belsavel.CellBoard.BouncingArrowBehaviour>());
				Assert.True(PlayerLoop.RunUntil(() => View("BouncingArrowView") == null, 5), "the arrow stays");
			}
		}

		#endregion

		#region J38 Settings

		/// <summary>The world map header's settings button, as the Player's send presses it.</summary>
		static void OpenSettings()
		{
			Assert.True(PlayerLoop.RunUntil(() => View("WorldMapRootView") != null, 5), "no map header");
			Program.Send(View("WorldMapRootView"), "WorldMapView.OnSettingsButtonPressed");
			Assert.True(PlayerLoop.RunUntil(() => View("SettingsDialog") != null, 5), "no settings dialog");
			// Half a second more passes before callers use the dialog's parts.
			PlayerLoop.RunSeconds(0.5f);
		}

		static GameObject Part(string name)
		{
			// Settings parts are looked up under the dialog's path, so each is null when the
			// dialog does not show it.
			return GameObject.Find("MainCanvas/SettingsDialog/" + name);
		}

		[Fact]
		public void SettingsSwitchSoundAndHintsAndOpenTheFAQ()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				OpenSettings();
				Assert.True(Part("_musicToggle").GetComponent<Toggle>().isOn);
				Assert.True(Part("_hintsToggle").GetComponent<Toggle>().isOn);

				Program.Tap(Part("_musicToggle"));
				Program.Tap(Part("_soundEffectsToggle"));
				Program.Tap(Part("_hintsToggle"));
				Assert.Equal(0f, AudioController.Instance.MasterVolumeMusic);
				Assert.Equal(0f, AudioController.Instance.MasterVolumeSFX);
				Assert.False(AppUserInfo.Instance.HintsEnabled);
				Singleton<ChangeEventController>.Instance.FlushChangeEvents();
				// The sound events come from the same flush as the hints event waited on here.
				Assert.True(PlayerLoop.RunUntil(() => game.Server.ChangeEvents.Any(e => e.message is PuzzleHintsChangeEventMessage), 30));
				var sound = game.Server.ChangeEvents.Select(e => e.message).OfType<SoundSettingsChangeEventMessage>().ToArray();
				// One sound event per toggle tap; the second carries both music and effects
				// switched off.
				Assert.Equal(2, sound.Length);
				Assert.False(sound[1].settingsMessage.isMusicSoundEnabled);
				Assert.False(sound[1].settingsMessage.isEffectsSoundEnabled);
				Assert.False(game.Server.ChangeEvents.Select(e => e.message).OfType<PuzzleHintsChangeEventMessage>().Single().hintsEnabled);

				Program.Tap(Part("_faqButton"));
				Assert.True(PlayerLoop.RunUntil(() => View("FAQDialog") != null, 5), "no FAQ");
				PlayerLoop.RunSeconds(0.5f);
				// Escape closes the FAQ only; the settings dialog stays open.
				PlayerLoop.PressKey(KeyCode.Escape);
				PlayerLoop.RunSeconds(0.5f);
				Assert.Null(View("FAQDialog"));
				Assert.NotNull(View("SettingsDialog"));
			}
		}

		[Fact]
		public void NotificationsSwitchedOffReachTheServerAndNoneIsScheduledOnPause()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				OpenSettings();
				Assert.True(Part("_notificationsToggle").GetComponent<Toggle>().isOn);
				Program.Tap(Part("_notificationsToggle"));
				Assert.False(game.Sent<NotificationSettingsChangeEventMessage>().Single().settingsMessage.isAllLocalNotificationEnabled);
				Program.Run("pause");
				// After the pause, no device notification is scheduled.
				Assert.Empty(DeviceNotifications.Instance.Scheduled);
			}
		}

		[Fact]
		public void GooglePlaySignInShowsTheSignOutButton()
		{
			using (var game = new GameHarness()) {
				game.RunUntilState("Map");
				OpenSettings();
				// Signs out first if needed, so the test starts signed out whatever the platform's
				// state.
				if (SocialPlatformUtils.Instance.Authenticated()) {
					Program.Tap(Part("_googlePlayLogoutButton"));
				}
				Assert.NotNull(Part("_googlePlayLoginButton"));
				Assert.Null(Part("_googlePlayLogoutButton"));

				Program.Tap(Part("_googlePlayLoginButton"));
				PlayerLoop.RunSeconds(0.5f);
				Assert.True(SocialPlatformUtils.Instance.Authenticated());
				Assert.Null(Part("_googlePlayLoginButton"));
				Assert.NotNull(Part("_googlePlayLogoutButton"));
				// No processing dialog is left over after sign-in.
				Assert.Null(View("ProcessingViewDialog"));

				Program.Tap(Part("_googlePlayLogoutButton"));
				Assert.False(SocialPlatformUtils.Instance.Authenticated());
				Assert.NotNull(Part("_googlePlayLoginButton"));
			}
		}

		#endregion
	}
}
