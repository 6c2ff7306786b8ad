using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Called by AnimatorStateMachineAdapter when an animator state is entered or exited, with the
	/// same arguments as a StateMachineBehaviour's state callbacks.
	/// </summary>
	public delegate void StateEventCallback(Animator animator, AnimatorStateInfo stateInfo, int layerIndex);
}
