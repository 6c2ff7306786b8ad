using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Board state in which tiles fall and new ones come in. Once they have landed, ingredients that
	/// reached the bottom are collected; new matches go back to matching, otherwise the turn goes on
	/// to spreading.
	/// </summary>
	public class AppBoardStateFalling : AppBoardStateBehaviour
	{
		public static readonly string stateName = "Falling";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			AppBoardControllerObject.ApplyGravityAndRefill();
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			AppBoardController controller = AppBoardControllerObject;
			if (controller.TilesMoving() || controller.levelState.boardAnimations.Animating()) {
				return;
			}
			if (controller.CollectDropIngredients()) {
				controller.ApplyGravityAndRefill();
				return;
			}
			List<MatchedTiles> matches = controller.FindAllMatches();
			if (matches.Count > 0) {
				controller.levelState.matchedTiles.AddRange(matches);
				StateMachineUtils.TransitionToState(animator, AppBoardStateMatching.stateName);
				return;
			}
			StateMachineUtils.TransitionToState(animator, AppBoardStateSpread.stateName);
		}
	}
}
