using Belsavel.CellBoard;
using Belsavel.Events;

namespace Belsavel.Crafting
{
	/// <summary>
	/// The collect half: the harvested product goes to storage and the cell is idle again.
	/// </summary>
	public partial class CollectCraftModel
	{
		/// <summary>
		/// Refused while nothing is harvested or when storage has no room for the product; the
		/// cell is then left as it was.
		/// </summary>
		public bool CollectCraft() {
			if (_cellMessage == null) { return false; }

			var cell = _cellMessage.BaseCell;
			_craftMessage = CraftList.Instance.LoadById(cell.craftId);
			if (_craftMessage == null || cell.secondaryItemId <= 0) { return false; }

			if (!CanCollectCraft()) { return false; }

			var product = _craftMessage.BaseCraft.product;
			if (!BoardStorageManager.Instance.StoreBoardItem(product.itemId, product.quantity, true)) { return false; }

			int craftId = cell.craftId;
			cell.craftId = 0;
			cell.secondaryItemId = 0;
			cell.IsFertilized = false;

			EventManager.BroadcastEvent(new GainItemEvent(product.itemId, product.quantity));
			OnCellCollected(CellId, craftId);

			return true;
		}
	}
}
