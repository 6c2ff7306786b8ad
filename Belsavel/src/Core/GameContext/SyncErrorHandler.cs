/*
 * Unity component that reacts to server sync errors by leaving a log event and, when the response
 * asks for local data to be cleared, sending the game scene back to the loading screen. Start
 * subscribes to three static events and OnDestroy removes the same handlers. A reload takes two
 * steps: the sync error sets _reloading and shows the loading scene, and the next game-context
 * update finishes loading the current level and clears the flag.
 */
using Belsavel.Core.API;
using Belsavel.Core.Initialization;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
    public class SyncErrorHandler : MonoBehaviour
    {
        private bool _reloading;
        private bool _inGameScene;

        /// <summary>
        /// When false, sync errors never reload; in debug builds an error message is shown in a
        /// dialog instead.
        /// </summary>
        public bool reloadSceneOnSyncError = true;

        void Start()
        {
            GameContextController.OnGameContextUpdated += GameContextUpadated;
            StormAPI.OnSyncError += OnSyncError;
            SharedInit.OnAdvancedToGame += HandleOnAdvancedToGame;
        }

        void RefreshScene()
        {
            // No reload happens before OnAdvancedToGame fires, since _inGameScene starts false and
            // is set only there.
            if(reloadSceneOnSyncError && _inGameScene)
            {
                _reloading = true;
                SceneLoader.Instance.ShowLoadingScene();
            }
        }

        private void GameContextUpadated(System.Collections.Generic.Dictionary<string, object> updatedKeys)
        {
            if (_reloading)
            {
                SceneLoader.Instance.FinishLoading(Application.loadedLevelName);
                _reloading = false;
            }
        }

        private void OnSyncError(IAPIRequest request, ResponseMessage response)
        {
            if (response.ErrorMessage != null) {
                BugsnagExtensions.Instance.LeaveCriticalEvent("Sync Error:" + response.ErrorMessage.message);
            }

            // A clear-local-data response arriving before the game scene does nothing beyond the
            // log call, because RefreshScene also checks _inGameScene.
            if(reloadSceneOnSyncError && response.callResult.clearLocalData)
            {
                RefreshScene();
            }
            else if(Debug.isDebugBuild && response.ErrorMessage != null)
            {
                MessageViewController em = new MessageViewController("Sync Error!", response.ErrorMessage.message,"MessageDialog", null, null, null, null, false);
                MessageViewController.Present(em, ViewPresentation.Immediate);
            }
        }

        private void HandleOnAdvancedToGame()
        {
            _inGameScene = true;
        }

        void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= GameContextUpadated;
            StormAPI.OnSyncError -= OnSyncError;
            SharedInit.OnAdvancedToGame -= HandleOnAdvancedToGame;
        }
    }
}
