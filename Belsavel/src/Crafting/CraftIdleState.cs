/*
 * Behaviour for the idle craft state; its enter and exit callbacks are empty, so it only carries
 * the CraftCellBehaviour back-reference.
 */
using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.Crafting
{
	public class CraftIdleState : CraftStateMachineBehaviour 
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}
}
