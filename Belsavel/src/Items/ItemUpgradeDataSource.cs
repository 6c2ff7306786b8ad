using Belsavel.CellBoard;

namespace Belsavel.Items
{
	/// <summary>
	/// A cell upgrades to the next item of its upgrade chain once that item is unlocked.
	/// </summary>
	public class ItemUpgradeDataSource : ICellBoardItemUpgradeDataSource
	{
		public bool CanUpgrade(Cell cell)
		{
			return new ItemUpgradeModel(cell.ItemId).IsUpgradeUnlocked;
		}

		public int UpgradedItemId(Cell cell)
		{
			return new ItemUpgradeModel(cell.ItemId).UpgradedItem.BaseItem.itemId;
		}
	}
}
