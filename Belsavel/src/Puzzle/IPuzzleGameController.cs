/*
 * Sets up the puzzle game from a level data message.
 */
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	public interface IPuzzleGameController
	{
		void SetupForLevel(ILevelDataMessage msg);
	}
}
