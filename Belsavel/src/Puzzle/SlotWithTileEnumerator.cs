using System.Collections.Generic;

namespace Belsavel.Puzzle
{
	/// <summary>
	/// Walks only the slots that hold a tile.
	/// </summary>
	public class SlotWithTileEnumerator<T> : SlotEnumerator<T> where T : ITileSlot
	{
		public SlotWithTileEnumerator(IList<ITileSlot> slots) : base(slots)
		{
		}

		public override bool MoveNext()
		{
			while (base.MoveNext()) {
				if (_slots[_index].HasTile()) {
					return true;
				}
			}
			return false;
		}
	}
}
