/*
 * Animator state behaviour that loads the world map behind a full-screen loading view, with
 * callbacks that set up the map and then call OpenLevelOnMap.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class ApplicationStateBehaviourMap : ApplicationStateBehaviour
	{
		public static readonly string stateName = "Map";
		
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			EnterMap();
		}

		private void EnterMap()
		{
			// The flag is copied into a local before it is cleared, so the callbacks still know
			// whether this was the first load.
			bool isFirstLoad = applicationController._firstLoad;
			if (isFirstLoad) {
				applicationController._firstLoad = false;
			}

			LoadingFullScreenViewController loadingFullScreenViewController = new LoadingFullScreenViewController(
				Singleton<ApplicationController>.Instance.WorldMapLoadCompletionCoroutine(), 
				() => {
					applicationController.SetupMap();
				},
				() => {
					if (isFirstLoad) {
						RemoveSplash();
					}
					applicationController.OpenLevelOnMap(!isFirstLoad);
				});
			LoadingFullScreenViewController.Present(loadingFullScreenViewController);
		}

		private void RemoveSplash() {
			// GetOrAddComponent means a repeated call does not attach a second
			// FadeOutAndSelfDestruct to the splash.
			GameObject loginSplash = GameObject.FindGameObjectWithTag("LoginSplash");
			if (loginSplash != null) {
				loginSplash.GetOrAddComponent<FadeOutAndSelfDestruct>();
			}
		}
	}
}
