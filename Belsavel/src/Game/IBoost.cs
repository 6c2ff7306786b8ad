/*
 * A boost backed by an item, with an icon name and a use method. AttemptToUse can take an optional
 * slot and board.
 */
namespace Belsavel.Game
{
	public interface IBoost
	{
		AppItemMessage Item { get; set; }
		string BoostIconName();
		UseMethod GetUseMethod();
		bool AttemptToUse(TileSlot slot = null, AppBoardController boardController = null);
	}
}
