/*
 * Owns one progress bar for a game object along with its timing state, and shows it in one of two
 * ways. Present reuses or creates a pooled ProgressBarView and makes it follow the object, while
 * PresentWithViewInObject uses a bar already among the object's children. The view reads TimeLeft,
 * TotalTime, Pivot and Scale in Configure and writes TimeLeft back on each countdown tick;
 * Complete runs the callback and hides the bar. Only the pooled path subscribes to dismissal,
 * which clears the reference and removes the follower.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.CellBoard {

	public class ProgressBarViewController : IViewEventSubscriber, IViewDismissSubscriber {

		public delegate void OnProgressComplete();
		private OnProgressComplete _onProgressCompleteCallback = () => {};

		private ProgressBarView _progressBarView;
		private ReusableView _reusableView;

		private GameObject _objectInProgress;	

		public long TotalTime { get; set; }
		public long TimeLeft {
			get; set;
		}

		private long ProgressTime {
			get {
				return TotalTime - TimeLeft;
			}
		}

		public Vector3? Scale { get; set; }
		public Vector2? Pivot { get; set; }

		public ProgressBarViewController (GameObject objectInProgress, long timeLeft, long totalTime, OnProgressComplete onProgressCompleteCallback = null) {
			_objectInProgress = objectInProgress;			
			TimeLeft = timeLeft;
			TotalTime = totalTime;
			// This replaces the empty default, so the callback can be null here; Complete checks
			// for that.
			_onProgressCompleteCallback = onProgressCompleteCallback;
		}	
			
		public static void Present(ProgressBarViewController controller) {
			controller.ShowView();
		}		

		private void ShowView() {
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>("ProgressBarView", (ReusableView reusableView) => {
			    _reusableView = reusableView;
			    _progressBarView = reusableView.GetComponent<ProgressBarView>();
			    _progressBarView.Configure(this);
				SetToFollow(_objectInProgress.transform);
				_reusableView.SubscribeToViewEvents(this);
			    _reusableView.Show();
			});
		}

		public static void PresentWithViewInObject(ProgressBarViewController controller) {	
			controller.ShowViewInParent();
		}

		private void ShowViewInParent() {
			// The true argument includes inactive children, and only the first bar found is used;
			// with none, nothing is shown.
			ProgressBarView[] progressBars = _objectInProgress.GetComponentsInChildren<ProgressBarView>(true);
			if (progressBars.Length > 0) {
				_progressBarView = progressBars[0];
				_progressBarView.Configure(this);
				_progressBarView.SetActive(true);
			}
		}

		public void SetActive(bool active) {
			if (_progressBarView != null) {
				_progressBarView.SetActive(active);
			}		
		}	

		public void Dismiss() {		
			if (_reusableView != null) {
				_reusableView.Hide();
			}
		}

		#region IViewEventSubscriber implementation

		public void OnViewDismiss(GameObject view) {
			_reusableView.UnsubscribeToViewEvents(this);
			_reusableView = null;
			if (_progressBarView != null) {
				_progressBarView.gameObject.RemoveComponent<FollowTransformUIObject>();
			}
		}
		#endregion

		public void SetToFollow(Transform targetTransform) {
			FollowTransformUIObject follower = _progressBarView.gameObject.AddComponent<FollowTransformUIObject>();
			follower.TargetTransform = targetTransform;
		}

		/// <summary>
		/// Fraction elapsed: TotalTime 100 and TimeLeft 25 give ProgressTime 75 and a result of
		/// 0.75.
		/// </summary>
		public float GetProgress() {
			return ((float)ProgressTime) / (float)TotalTime;
		}

		public void Complete() {
			if (_onProgressCompleteCallback != null) {
				_onProgressCompleteCallback();
			}
			SetActive(false);
		}
	}
}
