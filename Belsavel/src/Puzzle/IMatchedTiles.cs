/*
 * The set of matched tile slots, cleared by Reset. Because it is a HashSet, each slot appears only
 * once.
 */
using System.Collections.Generic;

namespace Belsavel.Puzzle
{
	public interface IMatchedTiles
	{
		HashSet<ITileSlot> TileSlots{ get; set; }

		void Reset();
	}
}
