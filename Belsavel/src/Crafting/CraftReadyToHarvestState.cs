/*
 * While this state is active, a tap on the cell harvests the craft. The handler is attached to
 * OnSelected on entry and removed on exit. OnCraftCellSelected is virtual so subclasses can change
 * what the tap does.
 */
using UnityEngine;

namespace Belsavel.Crafting
{
	public class CraftReadyToHarvestState : CraftStateMachineBehaviour 
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			CraftCellBehaviour.OnSelected += OnCraftCellSelected;
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			CraftCellBehaviour.OnSelected -= OnCraftCellSelected;
		}

		protected virtual void OnCraftCellSelected() {
			CraftCellBehaviour.HarvestCraft();
		}
	}
}
