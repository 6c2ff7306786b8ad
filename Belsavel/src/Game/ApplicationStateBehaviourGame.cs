/*
 * Animator state behaviour for entering the game. It sets up the game and keeps
 * ChangeEventController.cantSendOnTimer set for as long as the state is active.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;

namespace Belsavel.Game
{
	public class ApplicationStateBehaviourGame : ApplicationStateBehaviour
	{
		public static readonly string stateName = "Game";
		
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Singleton<ChangeEventController>.Instance.cantSendOnTimer = true;
			EnterGame();
		}

		private void EnterGame()
		{
			// The first entry sets up at once. Later entries run the game load coroutine behind a
			// full-screen loading view and pass SetupGame to it as a callback.
			if (applicationController._firstLoad) {
				applicationController._firstLoad = false;
				applicationController.SetupGame();
			}
			else {
				LoadingFullScreenViewController loadingFullScreenViewController = new LoadingFullScreenViewController(
					Singleton<ApplicationController>.Instance.GameLoadCompletionCoroutine(), 
					() => {
						applicationController.SetupGame();
					});
				LoadingFullScreenViewController.Present(loadingFullScreenViewController);
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			Singleton<ChangeEventController>.Instance.cantSendOnTimer = false;
		}
	}
}
