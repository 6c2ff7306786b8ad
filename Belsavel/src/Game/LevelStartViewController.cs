/*
 * Drives the pre-level dialog. Present queues ShowView with the view presentation manager, and
 * ShowView pauses the screen behind a snapshot, creates the portrait or landscape prefab and hands
 * this controller to its LevelStartView. The view then calls back for the description, stars,
 * boosts, leaderboard, recording and starting play. When the dialog starts hiding, the boost view
 * and listeners are released. On dismissal the queue entry is removed, an unused recording is
 * discarded, and after a rotation the dialog is presented again. regionId, levelDataMessage and
 * levelProgress must be set before Present.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Levels;
using Belsavel.UI;
using Belsavel.Energy;
using Belsavel.Game.UI;

namespace Belsavel.Game
{
    public class LevelStartViewController : IViewEventSubscriber
        , IViewHideBeginSubscriber
        , IViewDismissSubscriber
    {
        public int regionId;
        public AppLevelDataMessage levelDataMessage;
        public LevelProgressMessage levelProgress;
        private Dialog _dialog;
        private bool _isRotating;
        private BoostsViewController _boostsViewController;
        private bool _startingGameplay;

        /// <summary>
        /// OnViewDismiss removes ShowView by the same delegate, so that entry leaves the queue once
        /// the dialog closes.
        /// </summary>
        public static void Present (LevelStartViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push (controller.ShowView, type);
        }

        private void ShowView()
        {
            //pause first
            Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();

            //then create level start dialog
            string prefabName = DeviceUtils.IsGamePortraitOrientation() ? "LevelStartDialog" : "LevelStartDialogLandscape";
            ViewManagerRegistry.MainViewManager.Create<Dialog>(prefabName, (Dialog dialog) => {
                _dialog = dialog;
                var view = _dialog.gameObject.GetComponent<UI.LevelStartView>();
                view.Configure(this);
                _dialog.SubscribeToViewEvents(this);

                dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

                AddListeners();
                // Reset on every show so that a dialog re-presented after a rotation does not keep
                // a flag from an earlier PlayLevel.
                _startingGameplay = false;

                _dialog.Show();
            });
        }

        public void SetupBoosts(GameObject boostsHolder)
        {
            _boostsViewController = new BoostsViewController
            {
                boostsHolder = boostsHolder,
                boostPurchaseViewPrefabName = "BoostPreGamePurchaseView",
                boostViewPrefabName = "PuzzleBoostView",
                itemIds = levelDataMessage.preGameItemIds
            };
            
            BoostsViewController.Present(_boostsViewController);
            // Removed again in RemoveListeners, which OnViewHideBegin calls, so each show
            // subscribes once and each hide unsubscribes once.
            Singleton<BoostController>.Instance.OnBoostsUpdatedEvent += _boostsViewController.OnBoostsUpdatedCallback;
        }

        public void SetupLeaderboard(LevelsLeaderboardView leaderboardView)
        {
            AppFacebookHelper.Instance.SetupLeaderboard (leaderboardView, levelDataMessage.levelData.levelId);
        }

        private void AddListeners()
        {
            Singleton<DeviceOrientationEventManager>.Instance.DeviceOrientationChanged += OnDeviceOrientationChanged;
        }

        private void RemoveListeners()
        {
            // The boosts controller is null here if SetupBoosts has not run.
            if (_boostsViewController != null)
            {
                Singleton<BoostController>.Instance.OnBoostsUpdatedEvent -= _boostsViewController.OnBoostsUpdatedCallback;
            }
            Singleton<DeviceOrientationEventManager>.Instance.DeviceOrientationChanged -= OnDeviceOrientationChanged;
        }

        /// <summary>
        /// Only flags the rotation and swaps the hide to the no-animation variant. OnViewDismiss
        /// sees the flag and presents again, and ShowView then picks the prefab for the new
        /// orientation.
        /// </summary>
        private void OnDeviceOrientationChanged ()
        {
            _dialog.GetOrAddComponent<DialogHideWithoutAnimation>();
            _isRotating = true;
        }

        public void OnViewDismiss(GameObject view)
        {
            if (Singleton<ViewPresentationManager>.Instance != null)
            {
                Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            }
            
            view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);

            // The recording is kept when PlayLevel set _startingGameplay, so it carries into the
            // level. Any other close discards it.
            if(!_startingGameplay && ReplayKitUtils.IsCurrentlyRecording()) {
                StopAndDiscardRecording();
            }

            if (_isRotating)
            {
                // Immediate presentation reopens the dialog straight after a rotation-driven
                // dismissal. The flag is cleared so that a later normal close does not reopen it.
                Present (this, ViewPresentation.Immediate);
                _isRotating = false;
            }
        }

        public void OnViewHideBegin(GameObject view)
        {
            if (_boostsViewController != null)
            {
                _boostsViewController.Cleanup();
            }
            RemoveListeners();
        }

        public string GetLevelDescriptionText()
        {
            LevelType levelType = this.levelDataMessage.appLevel.goal.levelType;
            switch (levelType)
            {
                case LevelType.Recipe:
                    return AppStrings.Instance.StringForKey("LEVEL_START_PRE_GAME:RECIPE_MODE_TEXT");
                case LevelType.Boss:
                    return AppStrings.Instance.StringForKey("LEVEL_START_PRE_GAME:BOSS_MODE_TEXT");
                case LevelType.Glass:
                    return AppStrings.Instance.StringForKey("LEVEL_START_PRE_GAME:GLASS_MODE_TEXT");
                case LevelType.Drop:
                    return AppStrings.Instance.StringForKey("LEVEL_START_PRE_GAME:DROP_MODE_TEXT");
                // Level types without a mode text get an empty description.
                default:
                    return string.Empty;
            }
        }

        public int GetNumberOfStars()
        {
            // No progress record counts as zero stars.
            return (this.levelProgress == null) ? 0 : this.levelProgress.stars;
        }

        public bool CanPlayLevel()
        {
            // Uses a strict comparison, so energy 5 with cost 5 can still play, while energy 4
            // cannot.
            if (EnergyManager.Instance.Energy() < levelDataMessage.levelData.energyCost)
            {
                return false;
            }
            return true;
        }

        public bool IsReplayKitAvailable()
        {
            return ReplayKitUtils.IsReplayKitAvailable (levelDataMessage.LevelData.levelId);
        }

        public bool IsRecording()
        {
            return ReplayKitUtils.IsCurrentlyRecording();
        }

        // Some versions of iOS silence sound effects while recording, even with background sound, 
        // so we store the volume and restore it afterwards.
        public void StartRecording()
        {
            float listenerVolume = AudioListener.volume;
            ReplayKitUtils.StartRecording(false);
            AudioListener.volume = listenerVolume;
        }

        public void StopAndDiscardRecording()
        {
            // Saves and restores the listener volume around the ReplayKit call, the same way
            // StartRecording does.
            float listenerVolume = AudioListener.volume;
            ReplayKitUtils.StopAndDiscardRecording(false);
            AudioListener.volume = listenerVolume;
        }

        public void PlayLevel()
        {
            // Set before the transition so that the dismissal that follows keeps any recording
            // running.
            _startingGameplay = true;
            if (_dialog != null)
            {
                // Skips the hide animation and destroys the dialog after 0.3 seconds while the
                // game transition begins.
                _dialog.gameObject.AddComponent<DialogHideWithoutAnimation>().destructionDelay = 0.3f;
            }
            
            ApplicationController.Instance.TransitionToGame(levelDataMessage.levelData.levelId, regionId);
        }

        public void ShowOutOfEnergyDialog()
        {
            EnergyStoreViewController controller = new EnergyStoreViewController {
                dialogName = "OutOfEnergyDialog",
                PostPurchaseSuccessAction = () => {
                    // After a successful purchase the level starts directly, without checking
                    // CanPlayLevel again.
                    PlayLevel();
                },
                PostPurchaseErrorAction = () => {
                    //Do nothing
                }
            };
            
            EnergyStoreViewController.Present (controller);
        }
    }
}
