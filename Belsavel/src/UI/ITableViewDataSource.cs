using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Feeds a table view: how many cells, the size of each, and the cell object for an index. Cells
	/// are looked up again with TableViewBase.GetReusableCell so a reload can reuse them.
	/// </summary>
	public interface ITableViewDataSource
	{
		int GetNumberOfCellsForTableView(TableViewBase tableView);

		Vector2 GetSizeForCellInTableView(TableViewBase tableView, int index);

		GameObject GetCellForIndexInTableView(TableViewBase tableView, int index);
	}
}
