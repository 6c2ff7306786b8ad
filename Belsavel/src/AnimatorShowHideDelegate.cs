/*
 * Runs a view's show and hide through an Animator by way of the sibling
 * AnimatorStateMachineAdapter. Starting a show or hide sets an animator trigger, and completion is
 * reported when the animator exits the named Show or Hide state. The four public strings must
 * match the state and trigger parameter names in the animator controller.
 */
using Belsavel.UI;

[UnityEngine.DisallowMultipleComponent]
[UnityEngine.RequireComponent(typeof(AnimatorStateMachineAdapter))]
public class AnimatorShowHideDelegate : UnityEngine.MonoBehaviour, IViewShowHideDelegate
{
    [UnityEngine.SerializeField]
    AnimatorStateMachineAdapter _adapter;

    public string ShowStateName = "Show";
    public string HideStateName = "Hide";
    public string ShowParameter = "ViewShouldShow";
    public string HideParameter = "ViewShouldHide";

    public AnimatorStateMachineAdapter Adapter
    {
        get
        {
            if (_adapter == null) {
                _adapter = GetComponent<AnimatorStateMachineAdapter>();
            }
            return _adapter;
        }
    }

    public StateEventCallback OnViewDelegateShowComplete
    {
        get { return Adapter.GetAnimatorStateCallback(ShowStateName, AnimatorStateEventBitmask.StateExit); }
        set { Adapter.AddAnimatorStateCallback(ShowStateName, AnimatorStateEventBitmask.StateExit,  value); }
    }

    public StateEventCallback OnViewDelegateHideComplete
    {
        get { return Adapter.GetAnimatorStateCallback(HideStateName, AnimatorStateEventBitmask.StateExit); }
        set { Adapter.AddAnimatorStateCallback(HideStateName, AnimatorStateEventBitmask.StateExit, value); }
    }

    public void BeginViewDelegateShow()
    {
        Adapter.SetTrigger(ShowParameter);
    }

    public void BeginViewDelegateHide()
    {
        // Animator triggers stay set until a transition consumes them. Clearing a show trigger
        // that has not fired yet keeps it from starting the show after the hide.
        Adapter.ResetTrigger(ShowParameter);
        Adapter.SetTrigger(HideParameter);
    }
}
