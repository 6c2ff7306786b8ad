namespace Belsavel.Tutorials
{
	/// <summary>
	/// Where a user stands in one tutorial; NotStarted is the state of a tutorial with no progress.
	/// </summary>
	public enum TutorialProgressState
	{
		NotStarted = 0,
		Started,
		Completed,
		Skipped,
	}
}
