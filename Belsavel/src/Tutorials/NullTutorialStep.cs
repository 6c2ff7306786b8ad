namespace Belsavel.Tutorials
{
	/// <summary>
	/// Stands for "no step": does nothing, has no delay and is never a checkpoint. Tutorial uses its
	/// type to tell whether it is playing.
	/// </summary>
	public class NullTutorialStep : ITutorialStep
	{
		public int StepId { get { return 0; } }
		public float Delay { get { return 0f; } }
		public bool IsCheckpoint { get { return false; } }

		public void OnStepEnter() {}
		public void OnStepExit() {}
		public void OnUpdate() {}

		public bool IsFinished() { return true; }
	}
}
