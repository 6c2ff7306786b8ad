namespace Belsavel.Game
{
	/// <summary>
	/// None is zero and means no component.
	/// </summary>
	public enum TutorialComponentType
	{
		None = 0,
		Arrow, // An Arrow to point a certain direction.
		Dialog,
		Spotlight,
	}
}
