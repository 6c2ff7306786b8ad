namespace Belsavel.Expansion
{
using UnityEngine;

/// <summary>
/// The expansion is over: it is handed to the board, which grows to take it in.
/// </summary>
public class ExpansionCleanupState : ExpansionStateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExpansionBehaviour.FinishExpansion();
    }
}
}
