/*
 * Owns a puzzle board, returns it as a requested type, and sets up for a level.
 */
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	public interface IPuzzleBoardController
	{
		IPuzzleBoard Board { get; }

		T BoardAsType<T>() where T : IPuzzleBoard;

		void SetupForLevel(ILevelDataMessage msg);
	}
}
