namespace Belsavel.Tutorials
{
	/// <summary>
	/// One step of a tutorial. Delay is in seconds before the step enters; a checkpoint step is where
	/// a resumed tutorial starts again.
	/// </summary>
	public interface ITutorialStep
	{
		int StepId { get; }
		float Delay { get; }
		bool IsCheckpoint { get; }

		void OnStepEnter();
		void OnStepExit();
		void OnUpdate();
		bool IsFinished();
	}
}
