using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Board state for two specials swapped together: the combination is applied, counted as a move,
	/// and its tiles go to removal once its animations have played.
	/// </summary>
	public class AppBoardStateSpecialSwap : AppBoardStateBehaviour
	{
		public static readonly string stateName = "SpecialSwap";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			AppBoardController controller = AppBoardControllerObject;
			ISpecialSwap specialSwap = controller.levelState.specialSwap;
			controller.levelState.specialSwap = null;
			if (specialSwap != null) {
				MatchedTiles matchedTiles = specialSwap.Apply(controller);
				if (matchedTiles != null) {
					controller.levelState.matchedTiles.Add(matchedTiles);
				}
				controller.UpdateGameWithMoveMade();
			}
			controller.ClearSwappedSlots();
			StateMachineUtils.TransitionToState(animator, AppBoardStateRemoving.stateName);
		}
	}
}
