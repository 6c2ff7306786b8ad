/*
 * Instant boost that adds the item's bonusAmount in moves to the running game.
 */
using Belsavel.Core;

namespace Belsavel.Game.Boosts
{
	public class BoostExtraMoves : IBoost
	{
		private AppItemMessage _item;
		public AppItemMessage Item { 
			get {
				return _item;
			}
			set {
				_item = value;
			}
		}

		public string BoostIconName()
		{
			return "boost_5moves.png";
		}
		
		public UseMethod GetUseMethod()
		{
			return UseMethod.UseMethodInstant;
		}
		
		public bool AttemptToUse(TileSlot slot = null, AppBoardController boardController = null)
		{
			// No count check is made here and the slot and board arguments are ignored; one unit
			// is removed after the moves are added.
			Singleton<AppGameController>.Instance.AddMovesToGame((int)_item.bonusAmount);
			BoostController.Instance.RemoveSingleBoost(this);
			return true;
		}
	}
}
