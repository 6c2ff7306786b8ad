/*
 * Shows a named confirmation dialog immediately, without the presentation queue, after pausing the
 * canvas snapshot.
 */
using UnityEngine;

using Belsavel.Core;

namespace Belsavel.UI {
	public class GenericConfirmationViewController {
		public Callback confirmPositive;
		public Callback confirmNegative;

		public string dialogName;

		public static void Present(GenericConfirmationViewController controller) {
			controller.ShowView();
		}

		private void ShowView() {
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerRegistry.MainViewManager.Create<Dialog>(dialogName, (Dialog dialog) => {
				var view = dialog.gameObject.GetComponent<GenericConfirmationView>();
				view.Configure(this);
				// Hide is appended to the caller's delegates, so it runs after them; presenting
				// the same controller again appends another Hide.
				confirmNegative += dialog.Hide;
				confirmPositive += dialog.Hide;

				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
				dialog.Show();
			});
		}
	}
}
