using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Sets the triggers of the Animator on its object and calls back when a named state of the base
	/// layer is entered or exited. The current state is read every frame, and a change calls the exit
	/// callbacks of the state left, then the enter callbacks of the state entered.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class AnimatorStateMachineAdapter : MonoBehaviour
	{
		Animator _animator;
		Dictionary<int, Dictionary<AnimatorStateEventBitmask, StateEventCallback>> _callbacks = new Dictionary<int, Dictionary<AnimatorStateEventBitmask, StateEventCallback>>();
		bool _hasState;
		AnimatorStateInfo _currentState;

		Animator Animator
		{
			get
			{
				if (_animator == null)
				{
					_animator = GetComponent<Animator>();
				}
				return _animator;
			}
		}

		/// <summary>
		/// The callbacks added for the state and events; null when there are none.
		/// </summary>
		public StateEventCallback GetAnimatorStateCallback(string stateName, AnimatorStateEventBitmask stateEvents)
		{
			StateEventCallback combined = null;
			Dictionary<AnimatorStateEventBitmask, StateEventCallback> stateCallbacks;
			if (_callbacks.TryGetValue(Animator.StringToHash(stateName), out stateCallbacks))
			{
				foreach (KeyValuePair<AnimatorStateEventBitmask, StateEventCallback> callback in stateCallbacks)
				{
					if ((stateEvents & callback.Key) != 0)
					{
						combined += callback.Value;
					}
				}
			}
			return combined;
		}

		public void AddAnimatorStateCallback(string stateName, AnimatorStateEventBitmask stateEvents, StateEventCallback callback)
		{
			int stateHash = Animator.StringToHash(stateName);
			Dictionary<AnimatorStateEventBitmask, StateEventCallback> stateCallbacks;
			if (!_callbacks.TryGetValue(stateHash, out stateCallbacks))
			{
				stateCallbacks = new Dictionary<AnimatorStateEventBitmask, StateEventCallback>();
				_callbacks[stateHash] = stateCallbacks;
			}

			foreach (AnimatorStateEventBitmask stateEvent in new[] { AnimatorStateEventBitmask.StateEnter, AnimatorStateEventBitmask.StateExit })
			{
				if ((stateEvents & stateEvent) != 0)
				{
					StateEventCallback existing;
					stateCallbacks.TryGetValue(stateEvent, out existing);
					stateCallbacks[stateEvent] = existing + callback;
				}
			}
		}

		public void SetTrigger(string parameterName)
		{
			Animator.SetTrigger(parameterName);
		}

		public void ResetTrigger(string parameterName)
		{
			Animator.ResetTrigger(parameterName);
		}

		void Update()
		{
			AnimatorStateInfo state = Animator.GetCurrentAnimatorStateInfo(0);
			if (_hasState && state.fullPathHash == _currentState.fullPathHash)
			{
				return;
			}

			AnimatorStateInfo previousState = _currentState;
			bool hadState = _hasState;
			_currentState = state;
			_hasState = true;

			if (hadState)
			{
				Call(previousState, AnimatorStateEventBitmask.StateExit);
			}
			Call(state, AnimatorStateEventBitmask.StateEnter);
		}

		void Call(AnimatorStateInfo state, AnimatorStateEventBitmask stateEvent)
		{
			Dictionary<AnimatorStateEventBitmask, StateEventCallback> stateCallbacks;
			StateEventCallback callback;
			if (_callbacks.TryGetValue(state.shortNameHash, out stateCallbacks)
				&& stateCallbacks.TryGetValue(stateEvent, out callback)
				&& callback != null)
			{
				callback(Animator, state, 0);
			}
		}
	}
}
