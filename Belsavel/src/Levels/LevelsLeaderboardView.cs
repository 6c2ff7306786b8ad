/*
 * Switches a leaderboard panel between the score table and a connect prompt, depending on whether
 * Facebook is connected. Configure hides the whole object when Facebook is connected but there are
 * no entries. Otherwise it subscribes to server login success and to game context updates, and
 * both of these refresh the panel. The connect button runs the controller's connect action.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Social;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Levels
{
    public class LevelsLeaderboardView : MonoBehaviour, IConfigurable<LevelsLeaderboardController>
    {
        [SerializeField]
        private HorizontalTableView _horizontaltableView;

        [SerializeField]
        private VerticalTableView _verticalTableView;

        [SerializeField]
        private GameObject _leaderboardView;

        [SerializeField]
        private GameObject _fbConnectView;

        [SerializeField]
        private GameObject _fbRewardView;

        [SerializeField]
        private FontController _fbRewardText;

        private LevelsLeaderboardController _controller;

        [SerializeField]
        private GameObject _characterAnimationPlaceholder;

        public void Configure(LevelsLeaderboardController controller) {
            _controller = controller;
            //Hide entire view when connected to facebook but no friends are playing
            if(Singleton<FacebookHelper>.Instance.IsConnected && controller.ItemListCount() == 0) {
                gameObject.SetActive(false);
                return;
            }

            // Subscriptions happen only on this path; OnDestroy removes them in every case, which
            // has no effect for handlers that were never added.
            FBLoginLinker.OnServerFBLoginSuccess += HandleOnStorm8FBLoginSuccess;
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;

            SetupFBViews();
        }

        void OnDestroy() {
            FBLoginLinker.OnServerFBLoginSuccess -= HandleOnStorm8FBLoginSuccess;
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
        }

        /// <summary>
        /// The login handler ignores the request ids and only refreshes the panel.
        /// </summary>
        private void HandleOnStorm8FBLoginSuccess(string[] _appRequestIds) {
            SetupFBViews();
        }

        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
            // Other context updates leave the panel as it is.
            if(updatedKeys.ContainsKey("Leaderboard")) SetupFBViews();
        }

        private void SetupFBViews() {
            if(Singleton<FacebookHelper>.Instance.IsConnected) {
                _leaderboardView.SetActive(true);
                _fbConnectView.SetActive(false);

                // A horizontal table takes precedence; the vertical one is used only when no
                // horizontal one is set.
                if(_horizontaltableView != null) {
                    _horizontaltableView.DataSource = _controller;
                } else {
                    _verticalTableView.DataSource = _controller;
                }
            }
            else {
                _leaderboardView.SetActive(false);
                _fbConnectView.SetActive(true);

                // Example: an fbReward of 50 shows as "+50".
                if(_controller.showFBRewardView) {
                    _fbRewardView.SetActive(true);
                    _fbRewardText.text = string.Format("+{0}", _controller.fbReward);
                }
                else _fbRewardView.SetActive(false);
            }
        }

        public void FBConnectButtonPressed() {
             if(_characterAnimationPlaceholder != null)
                _characterAnimationPlaceholder.SetSortingLayerInChildren("BoardUI");
            _controller.ConnectToFacebook();
        }
    }
}
