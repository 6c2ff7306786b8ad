/*
 * Shows the FAQ dialog over a paused snapshot of the main canvas, and drops its event subscription
 * when that dialog is dismissed.
 */
using UnityEngine;

using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The frequently asked questions dialog, opened from the settings; the back button closes it.
	/// </summary>
	public class FAQViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		public FAQViewController()
		{
		}

		public static void Present(FAQViewController controller)
		{
			controller.ShowView();
		}

		private void ShowView()
		{
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerRegistry.MainViewManager.Create<Dialog>("FAQDialog", (Dialog dialog) => {
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
				// Subscribing here lets OnViewDismiss run when this dialog closes, and
				// OnViewDismiss undoes the subscription.
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
		}
	}
}
