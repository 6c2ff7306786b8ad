/*
 * Waits until the first Animator on the configured objects is in a named state, checking only the
 * animator's base layer.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Tutorials.Actions
{
	public class TutorialActionWaitOnAnimatorState : TutorialAction
	{
		private TutorialActionGameObjectInfo _gameObjectInfo;
		private TutorialActionStateInfo _stateMachineInfo;

		private Animator _animator;

		public TutorialActionWaitOnAnimatorState()
		{
		}

		public override void OnActionStarted()
		{
			Component[] components = _gameObjectInfo.GetComponentList<Animator> ();
			_animator = components.GetFirst() as Animator;
		}

		public override void OnActionEnded()
		{
		}

		public override bool IsExitConditionMet()
		{
			// With no Animator found, or no state name given, the condition is met at once and the
			// tutorial does not wait.
			if (_animator == null)
				return true;

			if (string.IsNullOrEmpty (_stateMachineInfo.StateName))
				return true;
			
			// Example: with StateName "Idle", this turns true while layer 0's current state is
			// Idle.
			return _animator.GetCurrentAnimatorStateInfo (0).IsName (_stateMachineInfo.StateName);
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			this._gameObjectInfo = new TutorialActionGameObjectInfo(message);
			this._stateMachineInfo = new TutorialActionStateInfo(message);
			base.LoadFromMessage(message);
		}
	}
}
