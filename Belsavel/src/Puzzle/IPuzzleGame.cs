/*
 * Game rules: a score calculator, level setup on a board, making a move, and checking whether
 * moves remain.
 */
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	public interface IPuzzleGame
	{
		IScoreCalculator ScoreCalculator { get; set; }
		void SetupForLevel(ILevelDataMessage levelData, IPuzzleBoard board);
		void MakeMove();
		bool CanStillMakeMoves();
	}
}
