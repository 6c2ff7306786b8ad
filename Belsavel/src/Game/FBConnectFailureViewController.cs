/*
 * Queues the connect-failure dialog through ViewPresentationManager. ShowView builds it,
 * configures its view, adds the back-button and snapshot behaviours and subscribes for view
 * events. On dismiss, the queued ShowView entry is removed and the subscription dropped. Retry
 * hides the dialog and starts a fresh login with the default post-login action.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
public class FBConnectFailureViewController : IViewEventSubscriber, IViewDismissSubscriber {
  private Dialog _fbConnectFailureDialog;

  public FBConnectFailureViewController() {
  }

  public static void Present(FBConnectFailureViewController controller, ViewPresentation type) {
    ViewPresentationManager.Instance.Push(controller.ShowView, type);
  }

  private void ShowView() {
    Belsavel.UI.Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
    ViewManagerRegistry.MainViewManager.Create<Dialog>("FBConnectFailedDialog", delegate(Dialog dialog) {
      _fbConnectFailureDialog = dialog;
      FBConnectFailureView view = dialog.GetComponent<FBConnectFailureView>();
      view.Configure(this);

      dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
      dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

      dialog.SubscribeToViewEvents(this);
      _fbConnectFailureDialog.Show();
    });
  }

  public void OnViewDismiss(GameObject view) {
    if(ViewPresentationManager.Instance != null) {
      // Remove is given the same instance method group as Push, and delegates for the same target
      // and method compare equal, so this matches the queued entry.
      ViewPresentationManager.Instance.Remove(ShowView);
    }
    view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
  }

  public void ShowFBLogin() {
    // The field is set in ShowView's create callback, so Retry works only after the dialog has
    // been built.
    _fbConnectFailureDialog.Hide();
    AppFacebookHelper.Instance.Login();
  }
}
}
