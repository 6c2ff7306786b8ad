using UnityEngine;
using Belsavel.Core;
using Belsavel.InputHandling;

namespace Belsavel.Game
{
	/// <summary>
	/// Board state waiting for the player: a drag from one tile onto its neighbour (or a requested
	/// swap) starts a swap; a boost waiting for a tile takes the touch instead, and the matches it
	/// makes go to removal. A board without moves is reshuffled.
	/// </summary>
	public class AppBoardStateIdle : AppBoardStateBehaviour
	{
		public static readonly string stateName = "Idle";

		/// <summary>
		/// Seconds of waiting before a possible swap is suggested.
		/// </summary>
		public const float HINT_DELAY = 5f;

		private TileSlot _touchedSlot;
		private float _idleTime;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_touchedSlot = null;
			_idleTime = 0;
			AppBoardController controller = AppBoardControllerObject;
			if (!controller.levelState.levelEnded && ((AppMatchFinder)Board.MatchFinder).MoveCount() == 0 && !controller.Reshuffle()) {
				Singleton<AppGameController>.Instance.Game.impossibleGame = true;
			}
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			AppBoardController controller = AppBoardControllerObject;
			if (controller.levelState.levelEnded || Singleton<AppGameController>.Instance.Paused) {
				return;
			}
			if (controller.levelState.matchedTiles.Count > 0) {
				StateMachineUtils.TransitionToState(animator, AppBoardStateRemoving.stateName);
				return;
			}
			if (Singleton<AppGameController>.Instance.Game.impossibleGame) {
				StateMachineUtils.TransitionToState(animator, AppBoardStateEndGameBonus.stateName);
				return;
			}
			if (Singleton<BoostController>.Instance.WaitingForTouchSelection(controller.Board)) {
				return;
			}

			TileSlot slot1;
			TileSlot slot2;
			if (!controller.TakeRequestedSwap(out slot1, out slot2)) {
				slot1 = null;
				slot2 = null;
				if (TouchInput.IsTouchDown) {
					_touchedSlot = controller.Board.SlotAtTouchPosition(TouchInput.TouchPosition);
				}
				else if (TouchInput.IsTouching && _touchedSlot != null) {
					TileSlot slot = controller.Board.SlotAtTouchPosition(TouchInput.TouchPosition);
					if (slot != null && slot != _touchedSlot) {
						slot1 = _touchedSlot;
						slot2 = slot;
						_touchedSlot = null;
					}
				}
			}
			if (slot1 != null && slot2 != null && controller.Board.IsValidMove(slot1, slot2)) {
				controller.levelState.suggestedMatch = null;
				controller.SetSwappedSlots(slot1, slot2);
				StateMachineUtils.TransitionToState(animator, AppBoardStateSwapping.stateName);
				return;
			}

			_idleTime += Time.deltaTime;
			if (_idleTime >= HINT_DELAY && controller.levelState.suggestedMatch == null) {
				controller.levelState.suggestedMatch = ((AppMatchFinder)Board.MatchFinder).FindPotentialMatch();
			}
		}
	}
}
