/*
 * Drives the end-of-level dialogs. Present calls ShowView, which picks a win dialog, a one-time
 * extra-moves upsell or a lose dialog from levelWon, the upsell item, _didUpsell and
 * impossibleGame. Each dialog is created asynchronously and configured with this controller. Its
 * view then calls back here for display data, the score count-up, buying moves, replaying and
 * exiting to the map. Win and lose dialogs subscribe to view events and add back-button and
 * orientation listeners, which are removed again on dismissal. A rotation re-presents the dialog
 * in the matching orientation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Levels;
using Belsavel.UI;
using Belsavel.UI.Snapshotter;
using Belsavel.Audio;
using Belsavel.Game.UI;
using Belsavel.Energy;
using Belsavel.Shop;
using Belsavel.Game.Boosts;
using Belsavel.Core;

namespace Belsavel.Game
{
	public class LevelCompletionViewController : IViewEventSubscriber, IViewShowEndSubscriber, IViewDismissSubscriber
	{	
		/// <summary>
		/// The score counts up over 2 seconds in 0.05-second ticks, so about 40 updates.
		/// </summary>
		private const float _scoreTime = 2.0f;
		private const float _scoreInterval = 0.05f;

		#region Properties
		public AppLevelDataMessage appLevelData;
		public int stars;
		public bool levelWon;
		public bool enableReplayButton;
		public int score;
		public string levelCompleteAnimationPrefabName;
		public bool impossibleGame;
		#endregion

		#region Member variables
		private WaitForSeconds _waitForScoreUpdate;
		private int _displayedScore;
		private float _totalTime;
		private Dialog _dialog;
		/// <summary>
		/// Set once the upsell dialog is created, so later ShowView calls fall through to the lose
		/// dialog.
		/// </summary>
		private bool _didUpsell = false;
		/// <summary>
		/// Set on an orientation change so that OnViewDismiss presents the dialog again.
		/// </summary>
		private bool _isRotating = false;
		private bool _didRecordReplayKit = false;
		private LevelWinView _levelWinView; 	
		private BoostExtraMoves _boost;
		#endregion

		#region Public methods
		/// <summary>
		/// Built lazily with the item named by the level's endGameUpsellItemId; when that lookup
		/// gives null, ShowView skips the upsell.
		/// </summary>
		public BoostExtraMoves ExtraMovesBoost {
			get {
				if (_boost == null) {
					_boost = new BoostExtraMoves ();
					_boost.Item = AppItemList.Instance.LoadById( appLevelData.endGameUpsellItemId );
				}

				return _boost;
			}
			set {
				_boost = value;
			}
		}

		public static void Present(LevelCompletionViewController controller) {
			controller.ShowView();
		}
		#endregion

		#region Dialog Events
		/// <summary>
		/// Example: a loss with an upsell item, no earlier upsell and a possible game shows the
		/// upsell; after _didUpsell is set, the next ShowView shows the lose dialog.
		/// </summary>
		void ShowView()
		{
			if(levelWon == true)
				ShowWinView();
			else if(ExtraMovesBoost.Item == null || _didUpsell || impossibleGame)
				ShowLoseView();
			else
				ShowUpsellView();
		}

		void ShowWinView()
		{
			MainCanvasSnapshotter.PauseAndDisplay();

			string dialogToLoad = DeviceUtils.IsGamePortraitOrientation() ? "LevelWinDialog" : "LevelWinDialogLandscape";
			// Configuration runs in the creation callback, so _dialog and _levelWinView stay null
			// until it fires; the score count-up starts right after Show.
			ViewManagerRegistry.MainViewManager.Create<Dialog>(dialogToLoad, delegate(Dialog dialog) {
				_dialog = dialog;
				_levelWinView = dialog.gameObject.GetComponent<LevelWinView>();
				_levelWinView.Configure(this);
				dialog.SubscribeToViewEvents(this);
				dialog.GetOrAddComponent <SnapshotRemovalBehavior>();
				AddListeners();
				dialog.Show();
				_levelWinView.UpdateScore();
			});
		}

		void ShowUpsellView()
		{
			MainCanvasSnapshotter.PauseAndDisplay();

			string dialogToLoad = "LevelLoseUpsellDialog";
			// Unlike the win and lose dialogs, this dialog is not subscribed to view events and
			// adds no listeners.
			ViewManagerRegistry.MainViewManager.Create<Dialog>(dialogToLoad, delegate(Dialog dialog) {
				_dialog = dialog;	
				LevelLoseUpsellView upsellView = dialog.gameObject.GetComponent<LevelLoseUpsellView>();
				dialog.GetOrAddComponent <SnapshotRemovalBehavior>();
				_didUpsell = true;
				dialog.Show ();
				upsellView.Configure(this);
			});
		}

		void ShowLoseView()
		{
			MainCanvasSnapshotter.PauseAndDisplay();

			string dialogToLoad = DeviceUtils.IsGamePortraitOrientation() ? "LevelLoseDialog" : "LevelLoseDialogLandscape";
			ViewManagerRegistry.MainViewManager.Create<Dialog>(dialogToLoad, delegate(Dialog dialog) {
				_dialog = dialog;
				LevelLoseView loseView = dialog.gameObject.GetComponent<LevelLoseView>();
				loseView.Configure(this);
				dialog.SubscribeToViewEvents(this);
				dialog.GetOrAddComponent <SnapshotRemovalBehavior>();
				AddListeners();
				dialog.Show ();
			});
		}
		#endregion

		/// <summary>
		/// After a rotation, Present runs ShowView again and the portrait check picks the dialog
		/// variant for the new orientation.
		/// </summary>
		public void OnViewDismiss(GameObject view)
		{
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
			RemoveListeners();
			if (_isRotating) {
				Present(this);
				_isRotating = false;
			}
		}

		/// <summary>
		/// Only the win dialog plays a character animation once it is shown.
		/// </summary>
		public void OnViewShowEnd(GameObject view)
		{
			if (levelWon == true)
			{
				_levelWinView.StartCoroutine(_levelWinView.PlayCharacterAnimation());
			}
		}

		void AddListeners() {
			AndroidBackButtonManager.Instance.AndroidBackButtonPressedStack += OnAndroidBackButtonPressed;
			DeviceOrientationEventManager.Instance.DeviceOrientationChanged += OnDeviceOrientationChanged;
		}

		void RemoveListeners() {
			AndroidBackButtonManager.Instance.AndroidBackButtonPressedStack -= OnAndroidBackButtonPressed;
			DeviceOrientationEventManager.Instance.DeviceOrientationChanged -= OnDeviceOrientationChanged;
		}

		#region LoseView Events
		/// <summary>
		/// Back on the upsell declines it. On a win it exits to the map with the next level
		/// selected, e.g. level 12 selects 13. On a loss it exits without a selection.
		/// </summary>
		void OnAndroidBackButtonPressed() {
			if (_dialog != null) {
				if (_dialog.gameObject.HasComponent<LevelLoseUpsellView>()) {
					LoseLevel();
				} else if (levelWon) {
					ExitToMap (true, GetLevelNumber() + 1);
				} else {
					ExitToMap (false);
				}
			}
		}

		/// <summary>
		/// The dialog is hidden without animation, and dismissal then sees _isRotating and presents
		/// it again.
		/// </summary>
		void OnDeviceOrientationChanged() {
			if (_dialog != null) {
				_dialog.GetOrAddComponent <DialogHideWithoutAnimation>();
			}
			_isRotating = true;
		}

		/// <summary>
		/// True only after StopRecordingIfNeeded has stopped an active recording on this
		/// controller.
		/// </summary>
		public bool ShouldShowReplayKitButton ()
		{
			return ReplayKitUtils.IsReplayKitAvailable(appLevelData.LevelData.levelId) && _didRecordReplayKit;
		}

		public void StopRecordingIfNeeded ()
		{
			if (ReplayKitUtils.IsCurrentlyRecording()) {
				ReplayKitUtils.StopRecording (false);
				_didRecordReplayKit = true;
			}
		}

		public void DiscardRecording ()
		{
			ReplayKitUtils.DiscardRecording();
		}

		public void ShowReplayPreview ()
		{
			ReplayKitUtils.ShowReplayPreview ();
		}

		public int GetStarsCompleted() {
			return stars;
		}

		public string GetLevelCharacterImage() {
			var type = appLevelData.appLevel.goal.levelType;
			switch(type) {
			case LevelType.Recipe:
				return (levelWon == false) ? "character_penguin_sad.png" : "character_penguin_happy.png";
			case LevelType.Boss:
				return (levelWon == false) ? "character_yeti_sad.png" : "character_yeti_happy.png";
			case LevelType.Glass:
				return (levelWon == false) ? "character_cat_sad.png" : "character_cat_happy.png";
			case LevelType.Drop:
				return (levelWon == false) ? "character_walrus_sad.png" : "character_walrus_happy.png";
			}
			// Level types without a case fall back to the penguin images.
			return (levelWon == false) ? "character_penguin_sad.png" : "character_penguin_happy.png";
		}

		public int GetLevelNumber() {
			return appLevelData.levelData.levelId;
		}

		public string GetScoreText() {
			// n0 formats with group separators and no decimals, e.g. 12345 as 12,345 in an English
			// culture.
			return string.Format("{0:n0}", _displayedScore);
		}
		
		public float GetExtraMovesCount() {
			return ExtraMovesBoost.Item.bonusAmount;
		}

		public int GetExtraMovesCost() {
			return ExtraMovesBoost.Item.favorCost;
		}

		/// <summary>
		/// Waits one frame before AddMoves; FacebookConnectAndAddMoves starts it on the dialog
		/// after login.
		/// </summary>
		public IEnumerator AddMovesAfterFrame() {
			yield return null;
			AddMoves ();
		}

		public void AddMoves() {
			_dialog.Hide();
			
			// An extra-moves item id of 0 means there is nothing to buy, so the level is lost
			// instead.
			if(AppConstants.Instance.ExtraMovesItemId == 0) {
				LoseLevel();
				return;
			}
			
			// The success callback is reached through BuyItem's gem store path; a purchase that
			// succeeds at once returns true and continues play below.
			bool result = ItemManager.BuyItem(AppConstants.Instance.ExtraMovesItemId, 1, delegate {
				AppGameController.Instance.AddMovesAndContinuePlaying();
			}, delegate {
				// this is called in the case where they bought but there is an error
				LoseLevel();
			}, delegate {
				// this is called in the case where they do not buy and cancel the dialog
				LoseLevel();
			});
			
			if(result) {
				AppGameController.Instance.AddMovesAndContinuePlaying();
			}
		}

		/// <summary>
		/// ShowView runs before the game controller is told of the loss; after an upsell,
		/// _didUpsell sends it to the lose dialog.
		/// </summary>
		public void LoseLevel() {
			if (_dialog != null) {
				_dialog.Hide();
			}
			ShowView();

			AppGameController.Instance.LoseLevel();
		}

		/// <summary>
		/// Example: an energyCost of 1 with 0 energy gives false.
		/// </summary>
		public bool CanPlayLevel() {
			return EnergyManager.Instance.Energy () >= appLevelData.levelData.energyCost;
		}

		/// <summary>
		/// Only a lost level checks energy, and a won level replays at once. Without enough energy
		/// the out-of-energy store opens: a purchase replays, and an error or cancel exits to the
		/// map.
		/// </summary>
		public void ReplayLevel(bool won) {
			if (!won && !CanPlayLevel()) {
				EnergyStoreViewController ec = new EnergyStoreViewController();
				ec.dialogName = "OutOfEnergyDialog";
				ec.PostPurchaseSuccessAction = delegate() {
					DoReplay(won);
				};
				ec.PostPurchaseErrorAction = delegate() {
					ExitToMap(false);
				};
				
				ec.PostPurchaseCancelAction = delegate() {
					ExitToMap(false);
				};
				
				EnergyStoreViewController.Present(ec);
			} else {
				DoReplay(won);
			}
		}

		/// <summary>
		/// The dialog is destroyed 0.3 seconds after being hidden without animation. The recording
		/// is discarded and the game controller reset to its entry state before the same level is
		/// loaded.
		/// </summary>
		void DoReplay(bool won) {
			if (_dialog != null) {
				_dialog.gameObject.AddComponent <DialogHideWithoutAnimation>().destructionDelay = .3f;
			}

			DiscardRecording ();
			AppGameController.Instance.JumpToEntryState();
			ApplicationController.Instance.TransitionToGame(appLevelData.levelData.levelId);
		}

		public void ExitToMap(bool openLevelSelection, int levelId = 0) {
			DiscardRecording ();
			if (_dialog != null) {
				_dialog.gameObject.AddComponent <DialogHideWithoutAnimation>().destructionDelay = .3f;
			}

			// Level 0 means no level is selected on the map; a level is passed only when
			// openLevelSelection is true and levelId is nonzero.
			int level = 0;
			if (openLevelSelection == true && levelId != 0) {
				level = levelId;
			}

			ApplicationController.Instance.TransitionToMap(level);
		}

		/// <summary>
		/// Moves are added only if a dialog exists when the login callback runs, one frame later.
		/// </summary>
		public void FacebookConnectAndAddMoves() {
			AppFacebookHelper.Instance.Login(delegate {
				if (_dialog != null) {
					_dialog.StartCoroutine(AddMovesAfterFrame());
				}
			});
		}

		public void SetupLeaderboard (LevelsLeaderboardView leaderboardView)
		{
			AppFacebookHelper.Instance.SetupLeaderboard(leaderboardView, appLevelData.levelData.levelId);
		}
		#endregion
		
		/// <summary>
		/// Each tick sets the shown score to min(1, elapsed / 2) of the final score; for 1000 the
		/// first tick shows 25, and the Min cap ends the loop after about 2 seconds. A score of 0
		/// or less never enters the loop.
		/// </summary>
		public IEnumerator UpdateScore(FontController scoreText) {
			_waitForScoreUpdate = new WaitForSeconds (_scoreInterval);
			while (_displayedScore < score) {
				_totalTime += _scoreInterval;
				_displayedScore = (int)(Mathf.Min (1.0f, _totalTime / _scoreTime) * score);
				scoreText.text = GetScoreText();
				yield return _waitForScoreUpdate;
			}
		}
	}
}
