/*
 * Drives a slider from a countdown. Configure starts the CountdownLabel at the controller's
 * TimeLeft. Each tick writes the remaining time back to the controller and sets the slider to its
 * GetProgress ratio, and when the countdown finishes it calls the controller's Complete.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.CellBoard {

	public class ProgressBarView : MonoBehaviour, IConfigurable<ProgressBarViewController> {

		private ProgressBarViewController _controller;

		[SerializeField] private Slider _progressBar;	

		[SerializeField] private CountdownLabel _progressTimer;

		public void Configure(ProgressBarViewController controller) {
			_controller = controller;
			_progressTimer.SetupCountdown(_controller.TimeLeft,new CountdownLabel.OnCountingDown(UpdateProgressBar), new CountdownLabel.OnCountdownComplete(() => {
				_controller.Complete();
			}));

			// Pivot and Scale are nullable overrides; when they are unset, the prefab's own pivot
			// and scale stay.
			var pivot = controller.Pivot;
			if (pivot != null) {
				GetComponent<RectTransform>().pivot = controller.Pivot.Value;
			}
			var scale = controller.Scale;
			if (scale != null) {
				transform.localScale = controller.Scale.Value;
			}
		}

		public void SetActive (bool active) {
			gameObject.SetActive(active);
			if (gameObject.HasComponent<CanvasGroup>() == false)
			    return;

			gameObject.GetComponent<CanvasGroup>().interactable = active;
		}

		public void UpdateProgressBar(long timeRemaining) {
			_controller.TimeLeft = timeRemaining;
			_progressBar.value = _controller.GetProgress();
		}	
	}
}
