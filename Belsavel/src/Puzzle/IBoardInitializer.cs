/*
 * Sets up a puzzle board from level data.
 */
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	public interface IBoardInitializer
	{
		void SetupBoard (ILevelDataMessage levelData, IPuzzleBoard board);
	}
}
