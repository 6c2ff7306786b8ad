/*
 * Chain directions, with None first at 0, followed by Top, Bottom, Left and Right.
 */
namespace Belsavel.Game
{
	public enum ChainDirection
	{
		None,
		Top,
		Bottom,
		Left,
		Right,
	}
}
