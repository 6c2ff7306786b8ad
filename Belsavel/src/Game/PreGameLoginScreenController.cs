/*
 * Moves the player off the pre-game login screen, into the game or onto the world map, and can
 * start a Facebook login.
 */
using UnityEngine;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	public class PreGameLoginScreenController
	{
		public GameObject rootGameObject;
		public GameObject currentView;
		public string _prefabName = "PreGameLoginScreen";
		
		public PreGameLoginScreenController()
		{
		}

		public void ConnectToFacebook(GameObject gameObject)
		{
			GoToGame(gameObject);
			AppFacebookHelper.Instance.Login(null);
		}

		public void GoToGame(GameObject gameObject)
		{
			AppFacebookHelper.Instance.DeclinedToConnectToFacebook();
			// With no progress on level 1 the screen is destroyed outright; otherwise the world
			// map is presented and the screen fades out over it.
			if (ShouldGoDirectlyIntoGame()) {
				GameObject.Destroy(gameObject.transform.parent.gameObject);
			}
			else {
				WorldMapViewController.Present(new WorldMapViewController());
				gameObject.transform.parent.gameObject.AddComponent<FadeOutAndSelfDestruct>();
      		}
		}

		public bool ShouldGoDirectlyIntoGame()
		{
			return !Singleton<PuzzleLevelProgressDictionary>.Instance.HasProgress(1);
		}
   }
}
