/*
 * Tile slot property kinds. None is 0 and the others count up from 1.
 */
namespace Belsavel.Game
{
	public enum TileSlotPropertyType
	{
		None = 0,

		DropTarget,
		Glass,
		Trapped,
		WallRight,
		WallTop,
		Chain
	}
}
