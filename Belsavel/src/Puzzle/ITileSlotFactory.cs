/*
 * Creates tile slots from a world position and grid coordinates, and has SetActive and Clear.
 */
using Belsavel.Core.AppConstants;
using Belsavel.CellBoard;
using UnityEngine;

namespace Belsavel.Puzzle
{
	public interface ITileSlotFactory
	{
		ITileSlot MakeTileSlot(Vector3 worldPosition, int x, int y);
		void SetActive(bool active);
		void Clear();
	}
}
