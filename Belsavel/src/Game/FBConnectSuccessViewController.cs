/*
 * Carries the reward flag and amount into the connect-success dialog. Present queues ShowView,
 * which builds the dialog, configures its view and subscribes for dismissal. OnViewDismiss removes
 * the queued entry and unsubscribes.
 */
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
public class FBConnectSuccessViewController : IViewEventSubscriber, IViewDismissSubscriber {
  /// <summary>
  /// Set by AppFacebookHelper before Present and read once when the view is configured.
  /// </summary>
  public bool showRewards;
  public int rewardAmount;

  public FBConnectSuccessViewController() {
  }

  public static void Present(FBConnectSuccessViewController controller, ViewPresentation type) {
    ViewPresentationManager.Instance.Push(controller.ShowView, type);
  }

  private void ShowView() {
    Belsavel.UI.Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
    ViewManagerRegistry.MainViewManager.Create<Dialog>("FBConnectSuccessDialog", delegate(Dialog dialog) {
      FBConnectSuccessView view = dialog.GetComponent<FBConnectSuccessView>();
      view.Configure(this);

      dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
      dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

      dialog.SubscribeToViewEvents(this);
      dialog.Show();
    });
  }

  public void OnViewDismiss(UnityEngine.GameObject view) {
    if(ViewPresentationManager.Instance != null) {
      ViewPresentationManager.Instance.Remove(ShowView);
    }
    view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
  }
}
}
