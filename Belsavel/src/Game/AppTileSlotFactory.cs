/*
 * Creates a named TileSlot GameObject for each grid cell under the board's transform. It records
 * every slot it makes, so SetActive can toggle them all and Clear can destroy them.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Makes the board's slot objects under the board.
	/// </summary>
	public class AppTileSlotFactory : ITileSlotFactory
	{
		private readonly Transform _parent;
		private readonly List<TileSlot> _slots = new List<TileSlot>();

		public AppTileSlotFactory(Transform parent)
		{
			_parent = parent;
		}

		public ITileSlot MakeTileSlot(Vector3 worldPosition, int x, int y)
		{
			GameObject slotObject = new GameObject("TileSlot (" + x + "," + y + ")");
			// The parent is set first, so the world position assigned next is the final one.
			slotObject.transform.SetParent(_parent, false);
			slotObject.transform.position = worldPosition;
			TileSlot slot = slotObject.AddComponent<TileSlot>();
			slot.X = x;
			slot.Y = y;
			_slots.Add(slot);
			return slot;
		}

		public void SetActive(bool active)
		{
			foreach (TileSlot slot in _slots) {
				slot.gameObject.SetActive(active);
			}
		}

		public void Clear()
		{
			foreach (TileSlot slot in _slots) {
				// Unity's overloaded equality makes an already destroyed slot read as null, and
				// that slot is skipped.
				if (slot != null) {
					Object.Destroy(slot.gameObject);
				}
			}
			_slots.Clear();
		}
	}
}
