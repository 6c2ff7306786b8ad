/*
 * Tells the game server when a Soomla profile logout finishes by sending a FacebookLogoutMessage.
 * It then reports the server's answer through OnServerFBLogoutSuccess, or through
 * OnServerFBLogoutFailed with the response's error message.
 */
using Soomla.Profile;
using UnityEngine;
using Belsavel.Core.API;
using Belsavel.Social;

namespace Belsavel.Game
{
	public class FBLogoutLinker : MonoBehaviour, IAPIRequestObserver
	{
		//--------
		
		public delegate void FBLogoutEventCallback();
		public delegate void FBLogoutFailedCallback(ErrorMessage message);
		
		public static event FBLogoutEventCallback OnServerFBLogoutSuccess = delegate{};
		public static event FBLogoutFailedCallback OnServerFBLogoutFailed = delegate{};

		//--------
		
		#region MonoBehaviour
		
		private void Awake()
		{
			// Paired with the removal in OnDestroy so the static event stops calling this object
			// once it is destroyed.
			ProfileEvents.OnLogoutFinished += HandleOnFBLogoutFinished;
		}
		
		private void OnDestroy()
		{
			ProfileEvents.OnLogoutFinished -= HandleOnFBLogoutFinished;
		}
		
		#endregion
		
		#region Event Handlers
		
		public void HandleOnFBLogoutFinished(Provider provider)
		{
			// Sends the request for every finished logout, whichever provider it names.
			PerformLogoutRequest();
		}
		
		protected void PerformLogoutRequest()
		{
			var request = new FacebookLogoutMessage();
			Singleton<StormAPI>.Instance.PerformRequest(request, this);
		}
		
		#endregion
		
		//--------

		#region IAPIRequestObserver
		
		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			OnServerFBLogoutSuccess();
		}
		
		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			OnServerFBLogoutFailed(response.ErrorMessage);
		}
		
		#endregion
	}
}
