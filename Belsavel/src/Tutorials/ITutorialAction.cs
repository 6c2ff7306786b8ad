namespace Belsavel.Tutorials
{
	/// <summary>
	/// One thing a tutorial step does. DelayMs is waited before it starts; an action that reverts on
	/// end has OnActionEnded called when its step or tutorial ends.
	/// </summary>
	public interface ITutorialAction
	{
		int DelayMs { get; }
		bool RevertsOnEnded { get; }

		void OnActionStarted();
		void OnActionEnded();
		bool IsExitConditionMet();
		bool IsFinishedLoading();
		void LoadFromMessage(TutorialActionMessage message);
	}
}
