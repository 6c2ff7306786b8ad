/*
 * Queues the pre-authorization dialog on the ViewPresentationManager. When shown, it pauses the
 * canvas snapshot, wires the view, back-button and snapshot behaviors, and listens for dismissal
 * so it can remove itself from the queue and unsubscribe.
 */
using UnityEngine;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Game.UI;


public class PreAuthorizationViewController : IViewEventSubscriber, IViewDismissSubscriber {
	
	private Dialog _dialog;

	public static void Present(PreAuthorizationViewController controller, ViewPresentation type) {
		Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
	}
	
	private void ShowView() {
		Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
		ViewManagerRegistry.MainViewManager.Create<Dialog>("PreAuthorizationDialog", (Dialog dialog) => {			
			_dialog = dialog;
			var view = dialog.gameObject.GetComponent<PreAuthorizationView>();
			view.Configure(this);
			dialog.SubscribeToViewEvents(this);
			dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();			
			dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
			dialog.Show();			
		});
	}
	
	public void SetDeviceToken() {
		PushNotificationManager.Instance.SetDeviceToken();
		// Relies on _dialog, which is only set once the Create callback has run.
		_dialog.Hide();
	}

	public void OnViewDismiss(GameObject view) {
		if (Singleton<ViewPresentationManager>.Instance != null) {
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
		}
		_dialog.UnsubscribeToViewEvents(this);
	}
}
