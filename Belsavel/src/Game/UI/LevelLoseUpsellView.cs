/*
 * Configures the lose-level upsell dialog from its LevelCompletionViewController and sends the
 * player's choice back to it. Configure must run first: it stores the controller that every button
 * handler later calls, shows either the Facebook-incentive layout or the plain one, fills in the
 * move count and cost text, and starts the blizzard effects. The boost and give-up buttons play a
 * penguin animation if its prefab has loaded. All three buttons wait a fixed delay in a coroutine
 * before calling the controller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Audio;

namespace Belsavel.Game.UI
{
	/// <summary>
	/// Upsell dialog: offer extra moves, optionally through a Facebook connect incentive.
	/// </summary>
	public class LevelLoseUpsellView : MonoBehaviour, IConfigurable<LevelCompletionViewController>
	{
		#region Member variables
		[SerializeField] FontController _boostAmountText;
		[SerializeField] FontController _boostCostText;
		[SerializeField] FontController _fbBoostAmountText;
		[SerializeField] FontController _fbBoostCostText;
		[SerializeField] FontController _fbGemBonusText;
		[SerializeField] GameObject _particles;
		[SerializeField] GameObject _facebookView;
		[SerializeField] GameObject _nonFacebookView;
		[SerializeField] GameObject _animationPlaceholder;
		/// <summary>
		/// Set by Configure and used by every delayed button action, so it must be set before any
		/// button is pressed.
		/// </summary>
		private LevelCompletionViewController _controller;
		private GameObject _penguinPostGameLosePrefab; // Prefab used to play peguin freeze animations
		const float _characterAnimationDeclinePostDelay = 2.0f;
		const float _characterAnimationAcceptPostDelay = 2.0f;

		#endregion
		
		#region IConfigurable Members
		public void Configure(LevelCompletionViewController inputController) {
			_controller = inputController;
			
			// The Facebook layout needs both conditions; otherwise the plain layout shows the same
			// move count and cost without the gem bonus.
			if (AppFacebookHelper.Instance.ShouldAwardLoginIncentive() && (AppConstants.Instance.DisableUpsellFBIncentivization == false))
			{
				// Adjust Gem Bonus text
				_facebookView.SetActive(true);
				_nonFacebookView.SetActive(false);
				// Shows the login bonus minus the cost of the moves; for example 50 minus 20 shows
				// +30.
				int bonusGems = AppConstants.Instance.FacebookInitialLoginBonusFavor() - _controller.GetExtraMovesCost();
				_fbGemBonusText.text = string.Format("+{0}", bonusGems);
				
				// Adjust Text for Facebook
				_fbBoostAmountText.text = "+ " + _controller.GetExtraMovesCount().ToString();
				_fbBoostCostText.text = _controller.GetExtraMovesCost().ToString();
			} else
			{
				_facebookView.SetActive(false);
				_nonFacebookView.SetActive(true);

				// Not Facebook
				_boostAmountText.text = "+ " + _controller.GetExtraMovesCount().ToString();
				_boostCostText.text = _controller.GetExtraMovesCost().ToString();
			}
			
			// Load penguin animation gameobject 
			PrefabLoader.InstantiateOnObject(_animationPlaceholder, "PenguinPostGameLose", delegate (GameObject loadedObject) {
				// Set only when the asynchronous load calls back, so it stays null until then; the
				// button handlers check for null and skip the animation.
				_penguinPostGameLosePrefab = loadedObject;
			});
			StartBlizzard();
		}
		#endregion

		public void StartBlizzard() {
			AudioController.Instance.PlaySFX("sfx_wind_heavy.wav", 1.0f, 0f);

			string assetKey = AssetRegistry.Instance.GetAssetName("PENGUIN_LOSE_SNOW");
			// Spawns the snow particles on the _particles object, which BoostButtonPressed later
			// deactivates to stop them.
			PrefabLoader.InstantiateOnObject(_particles, assetKey, null);
		}

		public void BoostButtonPressed() {
			_particles.SetActive(false);
			if (_penguinPostGameLosePrefab != null)
				_penguinPostGameLosePrefab.GetComponent<Animator>().SetTrigger("PenguinPostGameLoseAccept");
			// Lets the accept animation play for 2 s before buying moves.
			StartCoroutine(AddMovesWithDelay(_characterAnimationAcceptPostDelay));
		}

		IEnumerator AddMovesWithDelay(float time)
		{
			yield return new WaitForSeconds(time);
			_controller.AddMoves();
		}

		public void GiveUpButtonPressed() {
			if (_penguinPostGameLosePrefab != null)
				_penguinPostGameLosePrefab.GetComponent<Animator>().SetTrigger("PenguinPostGameLoseDecline");
			// Uses the decline delay, then LoseLevelWithDelay ends the level through the
			// controller.
			StartCoroutine(LoseLevelWithDelay(_characterAnimationDeclinePostDelay));
		}

		IEnumerator LoseLevelWithDelay(float time)
		{
			yield return new WaitForSeconds(time);
			_controller.LoseLevel();
		}
		
		public void UpsellFacebookConnectButtonPressed() {
			// Sets no penguin trigger, but still waits the accept delay before the controller
			// connects to Facebook and adds the moves.
			StartCoroutine(FacebookConnectWithDelay(_characterAnimationAcceptPostDelay));
		}
		
		IEnumerator FacebookConnectWithDelay(float time)
		{
			yield return new WaitForSeconds(time);
			_controller.FacebookConnectAndAddMoves();
		}



	}
}
