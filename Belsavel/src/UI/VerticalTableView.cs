using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Table view whose cells run from the top down. ScrollY is how far the content is moved up.
	/// </summary>
	public class VerticalTableView : TableViewBase
	{
		public float ScrollY
		{
			get { return Content.localPosition.y; }
			set
			{
				Vector3 position = Content.localPosition;
				position.y = value;
				Content.localPosition = position;
			}
		}

		/// <summary>
		/// The largest ScrollY that still leaves the content covering the view.
		/// </summary>
		public float ScrollableHeight
		{
			get { return Mathf.Max(0, ContentLength - ViewportLength(true)); }
		}

		protected override float CellLength(Vector2 size)
		{
			return size.y;
		}

		protected override Vector3 CellPosition(float offset)
		{
			return new Vector3(0, -offset, 0);
		}
	}
}
