using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Moves an Animator straight to one of its states, by name.
	/// </summary>
	public static class StateMachineUtils
	{
		public static void TransitionToState(Animator animator, string stateName)
		{
			animator.Play(stateName);
		}
	}
}
