using System;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// A playable tutorial: an ordered list of steps plus tutorial-wide actions. It reports each step
	/// it advances to, and whether it ended by completing or by being skipped or stopped.
	/// </summary>
	public interface ITutorial
	{
		event Action<ITutorial, ITutorialStep> TutorialAdvancedToStep;
		event Action<ITutorial> TutorialSkipped;
		event Action<ITutorial> TutorialComplete;

		int TutorialId { get; }

		void Play();
		bool PlayFromStep(int stepId);
		void Stop();
		bool IsPlaying();

		void AddStep(ITutorialStep step);
		void AddAction(ITutorialAction action);
	}
}
