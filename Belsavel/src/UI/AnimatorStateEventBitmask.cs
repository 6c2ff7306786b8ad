namespace Belsavel.UI
{
	/// <summary>
	/// The state events a callback is added for; flags may be combined.
	/// </summary>
	[System.Flags]
	public enum AnimatorStateEventBitmask
	{
		StateEnter = 1,
		StateExit = 2
	}
}
