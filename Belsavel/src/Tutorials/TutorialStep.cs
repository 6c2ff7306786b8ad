namespace Belsavel.Tutorials
{
	/// <summary>
	/// A step built from a TutorialStepMessage. Its actions run through a TutorialActionQueue: entering
	/// starts the queue, each update advances it, and the step is finished once every action has
	/// started and met its exit condition. Exiting reverts the actions that ask for it.
	/// </summary>
	public class TutorialStep : ITutorialStep
	{
		private readonly System.Collections.Generic.List<ITutorialAction> _actions = new System.Collections.Generic.List<ITutorialAction>();
		private TutorialActionQueue _queue;
		private bool _entered;

		public TutorialStep(int stepId, float delay, bool checkpoint)
		{
			StepId = stepId;
			Delay = delay;
			IsCheckpoint = checkpoint;
		}

		public int StepId { get; private set; }
		public float Delay { get; private set; }
		public bool IsCheckpoint { get; private set; }

		public void AddAction(ITutorialAction action)
		{
			_actions.Add(action);
		}

		/// <summary>
		/// Each entry gets a fresh queue, so a step that is exited and entered again runs its
		/// actions again.
		/// </summary>
		public void OnStepEnter()
		{
			_queue = new TutorialActionQueue();
			foreach (var action in _actions)
			{
				_queue.AddAction(action);
			}
			_queue.StartProcessing();
			_entered = true;
		}

		public void OnStepExit()
		{
			if (!_entered)
			{
				return;
			}

			_queue.FinishProcessing();
			_entered = false;
		}

		public void OnUpdate()
		{
			if (!_entered)
			{
				return;
			}

			_queue.Update();
		}

		/// <summary>
		/// False until the step has entered (it may still be waiting on its delay). A step with no
		/// actions is finished as soon as it has entered.
		/// </summary>
		public bool IsFinished()
		{
			if (!_entered)
			{
				return false;
			}

			if (_actions.Count == 0)
			{
				return true;
			}

			return _queue.AreAllExitConditionsMet();
		}
	}
}
