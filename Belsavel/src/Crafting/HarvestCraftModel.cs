using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.CellBoard;
using Belsavel.Events;

namespace Belsavel.Crafting
{
	/// <summary>
	/// Harvests the finished craft of one cell: its product item becomes the cell's secondary
	/// item, waiting to be collected. The cell keeps the craft id until the collect.
	/// </summary>
	public class HarvestCraftModel : IHarvestCraftModel
	{
		public const int kErrorNone = 0;
		public const int kErrorNoCraft = 1;
		public const int kErrorNotReady = 2;

		protected ICellMessage _cellMessage;
		private int _errorCode = kErrorNone;

		public HarvestCraftModel(ulong cellId) {
			_cellMessage = SharedBoard.Instance.GetCellById(cellId);
		}

		public int ErrorCode() {
			return _errorCode;
		}

		/// <summary>
		/// A craft is ready once its maturity has passed or it was fertilized; a harvested craft
		/// (secondary item set) cannot be harvested again.
		/// </summary>
		public virtual bool CanHarvestCraft() {
			if (_cellMessage == null) { _errorCode = kErrorNoCraft; return false; }

			var cell = _cellMessage.BaseCell;
			var craft = CraftList.Instance.LoadById(cell.craftId);
			if (cell.craftId <= 0 || craft == null || cell.secondaryItemId > 0) { _errorCode = kErrorNoCraft; return false; }

			bool matured = TimeUtils.Now - cell.startTime >= craft.BaseCraft.maturity;
			if (!matured && !cell.IsFertilized) { _errorCode = kErrorNotReady; return false; }

			_errorCode = kErrorNone;
			return true;
		}

		public virtual bool HarvestCraft() {
			if (!CanHarvestCraft()) { return false; }

			var cell = _cellMessage.BaseCell;
			var craft = CraftList.Instance.LoadById(cell.craftId);

			var message = new HarvestCraftChangeEventMessage(cell.cellId, cell.craftId);
			ChangeEventController.Instance.AddChangeEvent(message);

			cell.secondaryItemId = craft.BaseCraft.product.itemId;

			EventManager.BroadcastEvent(new HarvestCraftEvent(cell.craftId));

			return true;
		}
	}
}
