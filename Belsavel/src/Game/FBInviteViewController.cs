/*
 * Exposes the invite action to UI code by forwarding to AppFacebookHelper, which shows a
 * processing dialog around the app request.
 */
using Belsavel.Core;
using Belsavel.Energy;
using Belsavel.Social;

using UnityEngine;
using Belsavel.UI;

namespace Belsavel.Game {
public class FBInviteViewController  {
  public FBInviteViewController() {
  }

  public void Invite() {
    AppFacebookHelper.Instance.Invite();
  }
}
}
