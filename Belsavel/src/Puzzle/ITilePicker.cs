/*
 * Picks tiles: it is set up from level data and fills a list of slots on a board.
 */
using Belsavel.Levels;
using System.Collections.Generic;

namespace Belsavel.Puzzle
{
	public interface ITilePicker
	{
		void Setup(ILevelDataMessage levelData);
		void FillBoard(List<ITileSlot> tileSlotsToFill, ILevelDataMessage levelData, IPuzzleBoard board);
	}
}
