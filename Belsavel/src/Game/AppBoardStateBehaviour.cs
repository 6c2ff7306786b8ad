using UnityEngine;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Base class for the board's state behaviours. boardController must be set before any state is
	/// entered; AppBoardController.SetupForLevel sets it on every state of its Animator.
	/// </summary>
	public abstract class AppBoardStateBehaviour : StateMachineBehaviour
	{
		public IPuzzleBoardController boardController;

		protected AppBoardController AppBoardControllerObject {
			get { return boardController as AppBoardController; }
		}

		protected IPuzzleBoard Board {
			get { return boardController.Board; }
		}
	}
}
