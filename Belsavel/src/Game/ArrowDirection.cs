/*
 * Arrow directions: four single directions and two two-way ones, LeftRight and UpDown.
 */
namespace Belsavel.Game
{
	public enum ArrowDirection
	{
		Up, 
		Down,
		Left,
		Right,
		LeftRight,
		UpDown,
	}
}
