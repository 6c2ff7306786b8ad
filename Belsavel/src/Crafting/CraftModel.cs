using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.CellBoard;
using Belsavel.Currency;
using Belsavel.Events;

namespace Belsavel.Crafting
{
	/// <summary>
	/// The craft running on one cell. The cell message holds it: craftId is the craft (0 when
	/// idle), startTime the time it started and the fertilized flag marks a craft finished early.
	/// </summary>
	public class CraftModel : ICraftModel
	{
		protected ICellMessage _cellMessage;

		public CraftModel(ulong cellId) {
			_cellMessage = SharedBoard.Instance.GetCellById(cellId);
		}

		protected CellMessage Cell { get { return _cellMessage.BaseCell; } }

		/// <summary>
		/// Null when the cell runs no craft or the craft is unknown.
		/// </summary>
		protected ICraftMessage Craft {
			get {
				if (_cellMessage == null || Cell.craftId <= 0) {
					return null;
				}
				return CraftList.Instance.LoadById(Cell.craftId);
			}
		}

		/// <summary>
		/// Only an idle cell starts a craft, and only one the player may make and pay for.
		/// </summary>
		public virtual bool CanStartCraft(int craftId) {
			if (_cellMessage == null) { return false; }
			if (Cell.craftId != 0) { return false; }
			if (CraftList.Instance.LoadById(craftId) == null) { return false; }
			if (!CraftUtils.IsLevelHighEnoughForCraft(craftId)) { return false; }
			if (!CraftUtils.CanAffordCraft(craftId)) { return false; }
			if (!CraftUtils.HasAllPartsForCraft(craftId)) { return false; }

			return true;
		}

		/// <summary>
		/// The change event is recorded before the parts and price are taken and the cell changes.
		/// </summary>
		public virtual bool StartCraft(int craftId) {
			if (!CanStartCraft(craftId)) { return false; }

			var message = new StartCraftChangeEventMessage(Cell.cellId, craftId);
			ChangeEventController.Instance.AddChangeEvent(message);

			CraftUtils.ConsumePartsForCraft(craftId);
			CraftUtils.ChargeForCraft(craftId);

			Cell.craftId = craftId;
			Cell.startTime = TimeUtils.Now;
			Cell.IsFertilized = false;

			EventManager.BroadcastEvent(new StartCraftEvent(craftId));

			return true;
		}

		public virtual bool CanFertilize() {
			if (Craft == null) { return false; }
			if (CraftTimeRemaining <= 0) { return false; }
			if (!CurrencyManager.Instance.CheckIfUserCanAfford(FertilizeCost, CurrencyManager.CurrencyType.FAVORPOINTS)) { return false; }

			return true;
		}

		/// <summary>
		/// The cost is read once, so the amount spent and the amount logged agree.
		/// </summary>
		public virtual bool Fertilize() {
			if (!CanFertilize()) { return false; }

			int cost = FertilizeCost;
			CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS);

			var message = new FertilizeCraftChangeEventMessage(Cell.cellId, cost);
			ChangeEventController.Instance.AddChangeEvent(message);

			Cell.IsFertilized = true;

			return true;
		}

		public int CraftMaturity {
			get {
				var craft = Craft;
				return craft == null ? 0 : craft.BaseCraft.maturity;
			}
		}

		/// <summary>
		/// Seconds since the craft started, at most its maturity.
		/// </summary>
		public int CraftTimeElapsed {
			get {
				if (Craft == null) { return 0; }
				long elapsed = TimeUtils.Now - Cell.startTime;
				return (int)System.Math.Max(0, System.Math.Min(elapsed, CraftMaturity));
			}
		}

		/// <summary>
		/// A fertilized craft has no time left.
		/// </summary>
		public int CraftTimeRemaining {
			get {
				if (Craft == null || Cell.IsFertilized) { return 0; }
				return CraftMaturity - CraftTimeElapsed;
			}
		}

		public int FertilizeCost {
			get {
				var craft = Craft;
				return craft == null ? 0 : craft.FertilizeCost(CraftTimeRemaining);
			}
		}
	}
}
