/*
 * Presents the connect prompt, either directly with a reward flag and amount or as a display
 * notice through the INoticeViewController method. ShowView builds the dialog and keeps its view
 * for later closing, and dismissal removes the queued entry and unsubscribes. The close button
 * records a decline before hiding, and the login button hides the prompt and starts the default
 * login.
 */
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
public class FBLoginViewController : IViewEventSubscriber, IViewDismissSubscriber, Belsavel.DisplayNotice.INoticeViewController  {
  public bool showRewards;
  public int rewardAmount;

  private FBLoginView _loginView;

  public FBLoginViewController() {
  }

  public static void Present(FBLoginViewController controller, ViewPresentation type) {
    ViewPresentationManager.Instance.Push(controller.ShowView, type);
  }

  /// <summary>
  /// As a display notice (FBLoginNoticeMessage), which carries no reward, so none is shown.
  /// </summary>
  public void Present(ViewPresentation type) {
    Present(this, type);
  }

  /// <summary>
  /// Ignores the notice message, so a notice-driven prompt keeps the default reward fields.
  /// </summary>
  public void SetNoticeMessage(Belsavel.DisplayNotice.INoticeMessage inputMessage) {
  }

  private void ShowView() {
    Belsavel.UI.Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
    ViewManagerRegistry.MainViewManager.Create<Dialog>("FBConnectDialog", delegate(Dialog dialog) {
      _loginView = dialog.GetComponent<FBLoginView>();
      _loginView.Configure(this);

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

  public void CloseDialogFromButton() {
    // Only this path counts a decline; hiding the dialog any other way, such as through the added
    // back-button behaviour, does not.
    AppFacebookHelper.Instance.DeclinedToConnectToFacebook();
    CloseDialog();
  }

  void CloseDialog() {
    // _loginView is set in ShowView's create callback, so closing works only after the dialog is
    // built.
    _loginView.GetComponent<Dialog>().Hide();
  }

  public void FBLogin() {
    // The prompt is hidden first, then Login starts and shows its processing dialog when not yet
    // connected.
    CloseDialog();
    AppFacebookHelper.Instance.Login();
  }
}
}
