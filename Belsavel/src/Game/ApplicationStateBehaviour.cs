/*
 * Base for Animator state behaviours that act on the shared ApplicationController.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
	public abstract class ApplicationStateBehaviour : StateMachineBehaviour
	{
		public ApplicationController applicationController;
	}
}
