using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// One play of a level: its moves left, score and goal. A level without a move count gets
	/// DEFAULT_MOVES.
	/// </summary>
	public class AppPuzzleGame : IPuzzleGame
	{
		public const int DEFAULT_MOVES = 20;

		public AppLevelDataMessage levelData;
		public int movesLeft;

		/// <summary>
		/// True when the board ran out of moves and no reshuffle could give one.
		/// </summary>
		public bool impossibleGame;

		public IScoreCalculator ScoreCalculator { get; set; }
		public IAppWinCondition WinCondition { get; set; }

		public void SetupForLevel(ILevelDataMessage levelData, IPuzzleBoard board)
		{
			this.levelData = (AppLevelDataMessage)levelData;
			AppLevelMessage appLevel = this.levelData.appLevel ?? new AppLevelMessage();
			movesLeft = appLevel.resourceAmount > 0 ? appLevel.resourceAmount : DEFAULT_MOVES;
			impossibleGame = false;
			ScoreCalculator = new ScoreCalculator(appLevel.targetScores);
			ScoreCalculator.Initialize();
			WinCondition = new AppWinCondition(appLevel, (AppPuzzleBoard)board);
		}

		public LevelType GetLevelType()
		{
			return levelData.appLevel != null && levelData.appLevel.goal != null ? levelData.appLevel.goal.levelType : LevelType.Recipe;
		}

		public bool ReplayButtonEnabled()
		{
			return levelData.inGameTutorial == null || !levelData.inGameTutorial.disableReplayButton;
		}

		public void MakeMove()
		{
			if (movesLeft > 0) {
				movesLeft--;
			}
		}

		public bool CanStillMakeMoves()
		{
			return movesLeft > 0;
		}
	}
}
