using UnityEngine;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Board state after a move (or a cascade): finds the matches through the swapped slots, unless
	/// the falling state already found them, removes them, then goes on to splitting.
	/// </summary>
	public class AppBoardStateMatching : AppBoardStateBehaviour
	{
		public static readonly string stateName = "Matching";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			AppBoardController controller = AppBoardControllerObject;
			AppBoardLevelState levelState = controller.levelState;
			if (levelState.matchedTiles.Count == 0) {
				AddMatchThrough(levelState.slot1Swapped, levelState);
				AddMatchThrough(levelState.slot2Swapped, levelState);
			}
			controller.ClearSwappedSlots();
			controller.RemoveMatchedTiles();
			StateMachineUtils.TransitionToState(animator, AppBoardStateSplitting.stateName);
		}

		private void AddMatchThrough(TileSlot slot, AppBoardLevelState levelState)
		{
			if (slot == null) {
				return;
			}
			foreach (MatchedTiles found in levelState.matchedTiles) {
				if (found.TileSlots.Contains(slot)) {
					return;
				}
			}
			MatchedTiles match = MatchedTiles.Registry.Fetch();
			Board.MatchFinder.FindMatchForTileSlot(slot, match);
			if (match.TileSlots.Count >= 3) {
				levelState.matchedTiles.Add(match);
			}
			else {
				MatchedTiles.Registry.Store(match);
			}
		}
	}
}
