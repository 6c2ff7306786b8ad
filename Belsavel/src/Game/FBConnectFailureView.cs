/*
 * View for the connect-failure dialog: keeps the controller given by Configure and, on Retry, asks
 * it to start the login again.
 */
using UnityEngine;

using Belsavel.Core;

namespace Belsavel.Game {
public class FBConnectFailureView : MonoBehaviour, IConfigurable<FBConnectFailureViewController> {
  private FBConnectFailureViewController _controller;

  public void Configure(FBConnectFailureViewController controller) {
    _controller = controller;
  }

  public void Retry() {
    _controller.ShowFBLogin();
  }
}
}
