/*
 * Describes a boss toss: image name, applying it to a slot, checking a slot on a board, and a
 * potential count.
 */
namespace Belsavel.Game
{
	public interface IBossTossDescriptor
	{
		string ImageName { get; set; }
		void ApplyToSlot(TileSlot slot);
		bool IsValidSlot(AppBoardController boardController, TileSlot slot);
		int PotentialCount();
	}
}
