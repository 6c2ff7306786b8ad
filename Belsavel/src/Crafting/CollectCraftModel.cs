/*
 * Collect model for one board cell. The constructor fetches the cell message by id from
 * SharedBoard, and CellId reads the id back from it. OnCellCollected starts as an empty lambda, so
 * invoking it needs no null check.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.CellBoard;

namespace Belsavel.Crafting
{
	public partial class CollectCraftModel : ICollectCraftModel
	{
		public delegate void CellCollectCallback(ulong cellId, int craftId);
		public static CellCollectCallback OnCellCollected = (cellId, craftId) => {};
		
		protected ICraftMessage _craftMessage;
		
		protected ulong CellId {
			get { return _cellMessage.BaseCell.cellId; }
		}

		private ICellMessage _cellMessage;

		public CollectCraftModel(ulong cellId) {
			_cellMessage = SharedBoard.Instance.GetCellById(cellId);
		}

		public virtual bool CanCollectCraft() {
			return true;
		}
	}
}
