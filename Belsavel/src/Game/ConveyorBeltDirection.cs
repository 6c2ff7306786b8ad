/*
 * Belt directions: None, four straight directions, and eight two-part turns such as UpRight.
 */
namespace Belsavel.Game
{
	public enum ConveyorBeltDirection
	{
		None,
		Up,
		Right,
		Down,
		Left,
		UpRight,
		UpLeft,
		DownRight,
		DownLeft,
		LeftUp,
		LeftDown,
		RightUp,
		RightDown
	}
}
