/*
 * Keeps at most one processing dialog through a static instance: Present ignores new controllers
 * while one is active, and the static Dismiss hides it. Because creation is asynchronous, a
 * Dismiss before the dialog exists only sets _doNotShow. The Create callback then hides the new
 * dialog at once, and OnDoNotShow resumes the snapshot and clears both the queue entry and the
 * instance.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI {

	public class ProcessingViewController : IViewEventSubscriber, IViewDismissSubscriber {
		private static ProcessingViewController _instance;

		private Dialog _dialog;
		private string _dialogName;

		private bool _doNotShow; 
		public ProcessingViewController(string dialogName = "ProcessingViewDialog") {
			_dialogName = dialogName;
			_doNotShow = false;
		}

		public static void Present(ProcessingViewController controller, ViewPresentation type) {
			if (_instance == null) {
				_instance = controller;
				Singleton<ViewPresentationManager>.Instance.Push(_instance.ShowView, type);
			}
		}

		private void ShowView() {
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerRegistry.MainViewManager.Create<Dialog>(_dialogName, (Dialog dialog) => {
				if (!_doNotShow) {
					_dialog = dialog;
					_dialog.SubscribeToViewEvents(this);
					_dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
					_dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
					_dialog.Show();
				} else {
					dialog.Hide();
					OnDoNotShow();
				}
			});
		}

		public static void Dismiss() {
			if(_instance != null) {
				if (_instance._dialog != null) {
					_instance._dialog.Hide();
				} else {
					_instance._doNotShow = true;
				}
			}
		}

		#region IViewDismissSubscriber implementation

		public void OnViewDismiss(GameObject view) {
			if (Singleton<ViewPresentationManager>.Instance != null) {
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			}
			_dialog.UnsubscribeToViewEvents(this);
			_dialog = null;
			// Clearing the instance lets the next Present show a new dialog.
			_instance = null;
		}

		#endregion

		/// <summary>
		/// The hidden dialog never got a SnapshotRemovalBehavior or a dismiss subscription, so the
		/// snapshot resume, queue removal and instance reset happen here.
		/// </summary>
		private void OnDoNotShow() {
			Snapshotter.MainCanvasSnapshotter.ResumeAndHide();
			if (Singleton<ViewPresentationManager>.Instance != null) {
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			}
			_instance = null;
		}
	}
}
