namespace Belsavel.Expansion
{
using UnityEngine;

using Belsavel.Core;

/// <summary>
/// While the expansion is under way its construction shows on the board, and once its timer is
/// over the timer flag is set; the controller's transitions take it from there.
/// </summary>
public class ExpansionExpandingState : ExpansionStateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExpansionBehaviour.gameObject.GetOrAddComponent<ExpansionProgressDisplay>().ShowExpansionBlock(ExpansionBehaviour.ExpansionModel);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (ExpansionBehaviour.IsExpansionTimerFinished)
        {
            ExpansionBehaviour.FinishExpansionTimer();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ExpansionBehaviour.GetComponent<ExpansionProgressDisplay>().hideExpansionBlock(ExpansionBehaviour.ExpansionModel);
    }
}
}
