namespace Belsavel.Tutorials
{
	/// <summary>
	/// Tells a dialog info whether the action's dialog has been shown and dismissed.
	/// </summary>
	public interface ITutorialActionDialogDataSource
	{
		bool IsViewShown { get; }
		bool IsViewDismissed { get; }
	}
}
