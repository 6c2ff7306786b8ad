/*
 * Each update sets CraftMaturityReached once the model reports zero or negative craft time
 * remaining.
 */
using Belsavel.CellBoard;
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftCraftingState : CraftStateMachineBehaviour
	{
		public override void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
			if (CraftCellBehaviour.CraftTimeRemaining <= 0) {
				animator.SetBool("CraftMaturityReached", true);
			}
		}
	}
}
