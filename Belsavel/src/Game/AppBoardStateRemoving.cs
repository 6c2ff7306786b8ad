using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Board state that waits for the board animations (boost effects, splitter pieces) to finish,
	/// removes the queued matches, then lets the tiles fall.
	/// </summary>
	public class AppBoardStateRemoving : AppBoardStateBehaviour
	{
		public static readonly string stateName = "Removing";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			OnStateUpdate(animator, stateInfo, layerIndex);
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (AppBoardControllerObject.levelState.boardAnimations.Animating()) {
				return;
			}
			AppBoardControllerObject.RemoveMatchedTiles();
			StateMachineUtils.TransitionToState(animator, AppBoardStateFalling.stateName);
		}
	}
}
