using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Table view whose cells run from left to right.
	/// </summary>
	public class HorizontalTableView : TableViewBase
	{
		protected override float CellLength(Vector2 size)
		{
			return size.x;
		}

		protected override Vector3 CellPosition(float offset)
		{
			return new Vector3(offset, 0, 0);
		}
	}
}
