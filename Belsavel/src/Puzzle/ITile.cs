/*
 * A tile that holds its slot's X and Y coordinates.
 */
namespace Belsavel.Puzzle
{
	public interface ITile
	{
		int SlotX { get; set; }
		int SlotY { get; set; }
	}
}
