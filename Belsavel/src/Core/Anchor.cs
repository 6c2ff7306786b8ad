namespace Belsavel.Core
{
	/// <summary>
	/// The point of a guide dialog that is placed at its position.
	/// </summary>
	public enum Anchor
	{
		Center = 0,
	}
}
