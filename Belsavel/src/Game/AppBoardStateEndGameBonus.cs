using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// Board state at the end of every turn: while the goal is not reached and moves remain, play goes
	/// back to Idle. Otherwise the level ends; a won level first scores its moves left, unless the
	/// level's tutorial turns the bonus off.
	/// </summary>
	public class AppBoardStateEndGameBonus : AppBoardStateBehaviour
	{
		public static readonly string stateName = "EndGameBonus";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			AppGameController gameController = Singleton<AppGameController>.Instance;
			AppPuzzleGame game = gameController.Game;
			AppBoardController controller = AppBoardControllerObject;
			bool won = game.WinCondition.ReachedGoal();
			if (!won && game.CanStillMakeMoves() && !game.impossibleGame) {
				StateMachineUtils.TransitionToState(animator, AppBoardStateIdle.stateName);
				return;
			}
			controller.levelState.levelEnded = true;
			bool bonusDisabled = game.levelData.inGameTutorial != null && game.levelData.inGameTutorial.disableEndGameBonus;
			if (won && game.movesLeft > 0 && !bonusDisabled) {
				((ScoreCalculator)game.ScoreCalculator).AddScore(ScoreCalculator.ScoreType.EndGameBonus, game.movesLeft * ScoreCalculator.POINTS_PER_MOVE_LEFT);
				game.movesLeft = 0;
			}
			gameController.EndLevel();
		}
	}
}
