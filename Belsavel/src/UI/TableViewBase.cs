using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A scrolling list that asks its data source for its cells and lays them out one after another
	/// inside its content object, index 0 first. Every cell is built, not only the visible ones.
	/// Setting the data source reloads the table.
	/// </summary>
	public abstract class TableViewBase : MonoBehaviour
	{
		[SerializeField]
		private Transform _content;

		private ITableViewDataSource _dataSource;
		private List<GameObject> _cells = new List<GameObject>();
		private List<GameObject> _reusableCells = new List<GameObject>();

		/// <summary>
		/// Sum of the cell lengths along the scrolling axis.
		/// </summary>
		protected float ContentLength { get; private set; }

		protected Transform Content
		{
			get { return _content != null ? _content : transform; }
		}

		public ITableViewDataSource DataSource
		{
			get { return _dataSource; }
			set
			{
				_dataSource = value;
				ReloadData();
			}
		}

		/// <summary>
		/// During a reload, hands back a cell of the previous layout with this name (once), else null.
		/// </summary>
		public GameObject GetReusableCell(string cellName)
		{
			for (int i = 0; i < _reusableCells.Count; i++)
			{
				GameObject cell = _reusableCells[i];
				if (cell != null && cell.name == cellName)
				{
					_reusableCells.RemoveAt(i);
					return cell;
				}
			}
			return null;
		}

		/// <summary>
		/// Asks the data source again for every cell; the old cells are offered for reuse by name and
		/// the ones not taken are destroyed.
		/// </summary>
		public void ReloadData()
		{
			_reusableCells.AddRange(_cells);
			_cells.Clear();

			float offset = 0;
			if (_dataSource != null)
			{
				int count = _dataSource.GetNumberOfCellsForTableView(this);
				for (int index = 0; index < count; index++)
				{
					Vector2 size = _dataSource.GetSizeForCellInTableView(this, index);
					GameObject cell = _dataSource.GetCellForIndexInTableView(this, index);
					if (cell != null)
					{
						cell.transform.SetParent(Content, false);
						cell.SetActive(true);
						RectTransform cellRect = cell.transform as RectTransform;
						if (cellRect != null)
						{
							cellRect.sizeDelta = size;
						}
						cell.transform.localPosition = CellPosition(offset);
						_cells.Add(cell);
					}
					offset += CellLength(size);
				}
			}
			ContentLength = offset;

			DestroyCells(_reusableCells);
		}

		/// <summary>
		/// Destroys every cell, so none is reused, and builds the table again from the data source.
		/// </summary>
		public void ClearTable()
		{
			DestroyCells(_cells);
			DestroyCells(_reusableCells);
			ReloadData();
		}

		/// <summary>
		/// The length of the visible area along the scrolling axis.
		/// </summary>
		protected float ViewportLength(bool vertical)
		{
			RectTransform rect = transform as RectTransform;
			if (rect == null)
			{
				return 0;
			}
			return vertical ? rect.rect.height : rect.rect.width;
		}

		protected abstract float CellLength(Vector2 size);

		protected abstract Vector3 CellPosition(float offset);

		private static void DestroyCells(List<GameObject> cells)
		{
			foreach (GameObject cell in cells)
			{
				if (cell != null)
				{
					// Taken out of the hierarchy at once; Destroy only happens at the end of the frame.
					cell.SetActive(false);
					cell.transform.SetParent(null, false);
					Destroy(cell);
				}
			}
			cells.Clear();
		}
	}
}
