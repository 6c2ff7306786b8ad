/*
 * Login screen that either offers a Facebook connection or moves on. Buttons start hidden. Once
 * the Soomla profile is initialized, a connected player moves on. Anyone else sees both buttons,
 * plus the favor reward when a bonus applies. While initialization is pending, a two-second timer
 * shows the play button alone. The Android back button acts like play.
 */
using UnityEngine;
using System.Collections;
using Belsavel.UI;
using Belsavel.Game;
using Belsavel.Core;
using Belsavel.InputHandling;
using UnityEngine.UI;
using Belsavel.Social;
using Soomla.Profile;

namespace Belsavel.Game
{
	public class PreGameLoginScreenView : MonoBehaviour
	{
		private const float _showPlayButtonTimeout = 2f;

		[SerializeField]
		private Button _fbButton;

		[SerializeField]
		private Button _playButton;

		[SerializeField]
		private GameObject _incentivizedView;

		[SerializeField]
		private FontController _rewardText;

		private Coroutine _showPlayButtonCoroutine;

		private PreGameLoginScreenController _controller;
		private PreGameLoginScreenController _Controller {
			// The controller is built on first use, with this view as current view and its parent
			// as root.
			get {
				if (_controller == null) {
					_controller = new PreGameLoginScreenController();
					_controller.currentView = gameObject;
					_controller.rootGameObject = transform.parent.gameObject;
				}
				return _controller;
			}
   		}

		private void OnLevelWasLoaded(int level)
		{
			Singleton<ViewPresentationManager>.Instance.Push(NoOp, ViewPresentation.Immediate, 0);
		}

		private void OnEnable()
		{
			Singleton<AndroidBackButtonManager>.Instance.AndroidBackButtonPressedStack += OnGoToGamePressed;
		}

		private void OnDisable()
		{
			Singleton<AndroidBackButtonManager>.Instance.AndroidBackButtonPressedStack -= OnGoToGamePressed;
		}
		
		private void Start()
		{
			_incentivizedView.SetActive(false);

			_fbButton.gameObject.SetActive(false);
			_playButton.gameObject.SetActive(false);

			// Subscribes only when initialization has not happened yet. OnDestroy unsubscribes,
			// which does nothing if it never subscribed.
			if (FacebookHelper.soomlaInitialized) {
				CheckIfConnected();
			}
			else {
				ProfileEvents.OnSoomlaProfileInitialized += CheckIfConnected;
				_showPlayButtonCoroutine = StartCoroutine(ShowPlayButtonOnTimer());
			}

			// A player with no level 1 progress skips the choice entirely.
			if (_Controller.ShouldGoDirectlyIntoGame()) {
				_Controller.GoToGame(gameObject);
			}
		}

		private void OnDestroy()
		{
			Singleton<ViewPresentationManager>.Instance.Remove(NoOp);
			ProfileEvents.OnSoomlaProfileInitialized -= CheckIfConnected;
		}

		private void NoOp()
		{
		}

		private void CheckIfConnected()
		{
			// The fallback timer is no longer needed once the connection state is known.
			if (_showPlayButtonCoroutine != null) {
				StopCoroutine(_showPlayButtonCoroutine);
				_showPlayButtonCoroutine = null;
			}

			if (Singleton<FacebookHelper>.Instance.IsConnected) {
				_Controller.GoToGame(gameObject);
			}
			else {
				_fbButton.gameObject.SetActive(true);
				_playButton.gameObject.SetActive(true);

				int rewardInfavor = Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor();
				// The reward line appears only when the helper allows the incentive and the bonus
				// is above zero.
				if (AppFacebookHelper.Instance.ShouldAwardLoginIncentive() && rewardInfavor > 0) {
					_incentivizedView.SetActive(true);
					_rewardText.text = string.Format("+{0}", rewardInfavor);					
				}
			}
		}

		private IEnumerator ShowPlayButtonOnTimer()
		{
			yield return new WaitForSeconds(_showPlayButtonTimeout);
			_playButton.gameObject.SetActive(true);
		}

		public void OnFBConnectButtonPressed()
		{
			_Controller.ConnectToFacebook(gameObject);
		}

		public void OnGoToGamePressed()
		{
			_Controller.GoToGame(gameObject);
		}
	}
}
