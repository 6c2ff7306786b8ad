/*
 * Destroys the owning NPC's game object as soon as the Animator enters the state this behaviour
 * sits on.
 */
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	public class KillNPCStateMachineBehaviour : NPCStateMachineBehaviour 
	{
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Destroy(NPC.gameObject);
        }
	}
}
