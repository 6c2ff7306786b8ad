using System.Collections.Generic;

namespace Belsavel.Puzzle
{
	/// <summary>
	/// Walks every slot of a board, row by row, in the order the board holds them.
	/// </summary>
	public class SlotEnumerator<T> where T : ITileSlot
	{
		protected readonly IList<ITileSlot> _slots;
		protected int _index = -1;

		public SlotEnumerator(IList<ITileSlot> slots)
		{
			_slots = slots;
		}

		public T Current {
			get { return (T)_slots[_index]; }
		}

		public virtual bool MoveNext()
		{
			while (++_index < _slots.Count) {
				if (_slots[_index] is T) {
					return true;
				}
			}
			return false;
		}

		public void Reset()
		{
			_index = -1;
		}
	}
}
