/*
 * View for the connect prompt: shows "+" and the reward amount only when showRewards is set, and
 * its close and login buttons forward to the controller.
 */
using UnityEngine;

using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
public class FBLoginView : MonoBehaviour, IConfigurable<FBLoginViewController> {
  private FBLoginViewController _controller;
  [SerializeField] private GameObject _rewardView;
  [SerializeField] private FontController _rewardText;

  public void Configure(FBLoginViewController controller) {
    _controller = controller;
    if(controller.showRewards) {
      _rewardView.SetActive(true);
      _rewardText.text = "+" + controller.rewardAmount;
    } else {
      _rewardView.SetActive(false);
    }
  }

  /// <summary>
  /// Closing through this button is what counts as declining to connect.
  /// </summary>
  public void OnClosePressed() {
    _controller.CloseDialogFromButton();
  }
    
  public void OnFBLoginPressed() {
    _controller.FBLogin();
  }
}
}
