/*
 * Fills the lose dialog from its LevelCompletionViewController: level number, character image,
 * leaderboard, life toggles and the replay recording button. Its buttons call back into the
 * controller to preview a recording, give up or replay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Energy;
using Belsavel.Levels;
using Belsavel.UI;

namespace Belsavel.Game.UI
{
	public class LevelLoseView : MonoBehaviour, IConfigurable<LevelCompletionViewController>
	{
		#region Member variables
		[SerializeField] FontController _levelNumberText;
		[SerializeField] Image _character;
		[SerializeField] LevelsLeaderboardView _leaderboardView;
		[SerializeField] List<Toggle> _lives;
		[SerializeField] GameObject _replayKitObject;
		private LevelCompletionViewController _controller;
		#endregion
		
		#region IConfigurable Members
		public void Configure(LevelCompletionViewController inputController) {
			_controller = inputController;
			
			// Appends to whatever text the label already holds.
			_levelNumberText.text += " " + _controller.GetLevelNumber();
			_character.AsyncLoadSprite(_controller.GetLevelCharacterImage());
			_controller.SetupLeaderboard(_leaderboardView);

			// A toggle is on when its index is at most the energy, so energy 2 turns on indices 0
			// to 2.
			for (int i = 0 ; i < _lives.Count ; i++)
				_lives[i].isOn = (i <= EnergyManager.Instance.Energy());
			
			_controller.StopRecordingIfNeeded();

			if (_controller.ShouldShowReplayKitButton())
			{
				_replayKitObject.SetActive(true);
			}
			else
			{
				_replayKitObject.SetActive(false);
			}
		}
		#endregion

		#region Public methods
		void OnEnable() {
			int lives = EnergyManager.Instance.Energy();
			// The toggle at the energy index plays the lose-heart animation; with energy 2 that is
			// index 2.
			if (lives < _lives.Count)
				LoseHeart(_lives[lives]);
		}

		void LoseHeart(Toggle lifeToggle) {
			StartCoroutine(LoseHeartCoroutine(lifeToggle));
		}

		IEnumerator LoseHeartCoroutine(Toggle lifeToggle) {
			yield return new WaitForSeconds(0.5f);
			// Uses the first Animator among the toggle's children, inactive ones included.
			Animator animator = lifeToggle.GetComponentsInChildren<Animator>(true)[0];
			animator.SetTrigger("LoseHeart");
		}

		public void OnClickReplayKit ()
		{
			_controller.ShowReplayPreview ();
		}

		public void GiveUpButtonPressed() {
			_controller.ExitToMap(false);
		}

		/// <summary>
		/// Passing false makes ReplayLevel check energy before replaying.
		/// </summary>
		public void ReplayButtonPressed() {
			_controller.ReplayLevel(false);
		}
		#endregion
	}
}
