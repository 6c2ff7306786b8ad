/*
 * A grid slot with settable coordinates and neighbors, a tile check and Reset. It implements
 * IComparable so slots can be ordered.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.AppConstants;
using Belsavel.CellBoard;

namespace Belsavel.Puzzle
{
	public interface ITileSlot : IComparable
	{
		int X { get; set; }
		int Y { get; set; }
		List<ITileSlot> Neighbors { get; set; }
		bool HasTile ();
		void Reset ();
	}
}
