namespace Belsavel.Core
{
	/// <summary>
	/// The side an arrow or tooltip points to.
	/// </summary>
	public enum Direction
	{
		Up = 0,
		Down,
		Left,
		Right,
	}
}
