/*
 * Fills an IMatchedTiles with matches for a slot, and counts moves and potential matches.
 */
namespace Belsavel.Puzzle
{
	public interface IMatchFinder
	{
		void FindMatchForTileSlot(ITileSlot tileSlot, IMatchedTiles matchedTiles);
		int MoveCount();
		int CountPotentialMatchesForTileSlot(ITileSlot tileSlot);
	}
}
