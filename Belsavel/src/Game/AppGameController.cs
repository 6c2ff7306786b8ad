using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Energy;
using Belsavel.Game.ChangeEvents;
using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Runs a level: it sets the board and the game up, hears the moves, boosts and pauses, and at
	/// the end records a win's progress and shows the result through LevelCompletion. The board lives
	/// on the object tagged "BoardController" (made here if the scene has none).
	/// </summary>
	public class AppGameController : Singleton<AppGameController>, IPuzzleGameController
	{
		public const string BOARD_CONTROLLER_TAG = "BoardController";

		private AppPuzzleGame _game;
		private AppBoardController _boardController;
		private ILevelDataMessage _levelData;

		public AppPuzzleGame Game {
			get { return _game; }
		}

		public AppBoardController BoardController {
			get {
				if (_boardController == null) {
					GameObject boardObject = GameObject.FindGameObjectWithTag(BOARD_CONTROLLER_TAG);
					if (boardObject == null) {
						boardObject = new GameObject(BOARD_CONTROLLER_TAG);
						boardObject.tag = BOARD_CONTROLLER_TAG;
						// The board states come with the board's animator controller.
						boardObject.AddComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(BOARD_CONTROLLER_TAG);
					}
					_boardController = boardObject.GetComponent<AppBoardController>();
					if (_boardController == null) {
						_boardController = boardObject.AddComponent<AppBoardController>();
					}
				}
				return _boardController;
			}
		}

		public bool Paused { get; private set; }

		public void SetupForLevel(ILevelDataMessage msg)
		{
			_levelData = msg;
			Paused = false;
			_game = new AppPuzzleGame();
			BoardController.SetupForLevel(msg);
			_game.SetupForLevel(msg, BoardController.Board);
			Singleton<ChangeEventController>.Instance.AddChangeEvent(new StartLevelChangeEventMessage());
		}

		public void AddMatchedTilesToBoardLevelState(MatchedTiles matchedTiles)
		{
			BoardController.levelState.matchedTiles.Add(matchedTiles);
		}

		public void AddMovesToGame(int moves)
		{
			if (_game != null) {
				_game.movesLeft += moves;
			}
		}

		public bool ValidBoostSlotSelectedForTutorial(TileSlot slot)
		{
			return TutorialAction.AllowsBoostOnSlot(slot);
		}

		/// <summary>
		/// After a loss, the extra moves bought (the bonus of the level's upsell item) let play go on.
		/// </summary>
		public void AddMovesAndContinuePlaying()
		{
			AppItemMessage item = Singleton<AppItemList>.Instance.LoadById(_game.levelData.endGameUpsellItemId);
			AddMovesToGame(item != null ? (int)item.bonusAmount : 5);
			BoardController.levelState.levelEnded = false;
			StateMachineUtils.TransitionToState(BoardController.GetComponent<Animator>(), AppBoardStateIdle.stateName);
		}

		/// <summary>
		/// Clears the board, ready for the level to be set up again.
		/// </summary>
		public void JumpToEntryState()
		{
			BoardController.Clear();
			BoardController.levelState.levelEnded = true;
			Paused = false;
		}

		/// <summary>
		/// The player gave up after a loss: the level's energy is spent (the lose view shows the
		/// heart going), and the board takes no more moves.
		/// </summary>
		public void LoseLevel()
		{
			Singleton<EnergyManager>.Instance.AddToEnergy(-_levelData.LevelData.energyCost, false);
			BoardController.levelState.levelEnded = true;
		}

		public void SetPaused(bool paused)
		{
			Paused = paused;
		}

		/// <summary>
		/// Called by the end-game state: a win keeps the level's best score and stars; then the result
		/// dialog shows.
		/// </summary>
		public void EndLevel()
		{
			if (_game.WinCondition.ReachedGoal()) {
				PuzzleLevelProgressDictionary progress = Singleton<PuzzleLevelProgressDictionary>.Instance;
				if (progress.LevelProgressFactory == null) {
					progress.LevelProgressFactory = new AppLevelProgressFactory();
				}
				progress.UpdateLevelProgressForLevel(_levelData.LevelData.levelId, _game.ScoreCalculator.Score, _game.ScoreCalculator.Stars);
				Singleton<ChangeEventController>.Instance.AddChangeEvent(new FinishLevelChangeEventMessage {
					levelId = _levelData.LevelData.levelId,
					score = _game.ScoreCalculator.Score,
					stars = _game.ScoreCalculator.Stars
				});
			}
			new LevelCompletion(_game).DoLevelCompletion();
		}
	}
}
