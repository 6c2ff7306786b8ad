/*
 * Links a Soomla profile login to the game server. When a login finishes, the profile is cached
 * and all pending app requests are fetched. Whether that fetch succeeds or fails,
 * PerformLoginRequest then sends a FacebookLoginMessage with URL-escaped profile data and any app
 * requests. The server's answer is re-raised through OnServerFBLoginSuccess, which carries the app
 * request ids, or through OnServerFBLoginFailed.
 */
using System;
using System.Collections.Generic;
using Soomla.Profile;
using UnityEngine;
using Belsavel.Core.API;
using Belsavel.Social;

namespace Belsavel.Core
{
	public class FBLoginLinker : MonoBehaviour, IAPIRequestObserver
	{
		protected FBUserProfile _fbProfile;
		
		protected string _appRequests;
		protected string[] _appRequestIds;
		
		protected bool _alreadyReceivedLoginBonus;
		
		//--------
		
		public delegate void FBLoginEventCallback(string[] appRequestIds);
		public delegate void FBLoginFailedCallback(ErrorMessage message);
		
		public static event FBLoginEventCallback OnServerFBLoginSuccess = delegate{};
		public static event FBLoginFailedCallback OnServerFBLoginFailed = delegate{};

		//--------
		
		#region MonoBehaviour
		
		private void Awake()
		{
			ProfileEvents.OnLoginFinished += HandleOnFBLoginFinished;
		}
		
		private void OnDestroy()
		{
			ProfileEvents.OnLoginFinished -= HandleOnFBLoginFinished;
		}
		
		#endregion
		
		#region Event Handlers
		
		public void HandleOnFBLoginFinished(UserProfile profile, string message)
		{
			// Checking for app requests is a slow process, so cache our userInfo off until we need it.
			_fbProfile = new FBUserProfile(profile);
			FacebookHelper.Instance.GetAllAppRequests(GetAllAppRequestSuccess, GetAllAppRequestFailure);
		}
		
		public void GetAllAppRequestSuccess(List<JSONObject> appRequests) {
			// Sized for every request, but only kept requests fill slots from index 0, so skipped
			// requests leave null entries at the end.
			_appRequestIds = new string[appRequests.Count];
			
			string json = "{";
			int i = 0;
			foreach (var request in appRequests)
			{
				if (!request.HasField("from") || !request.HasField("id")) continue;
				// A "from" given as an object is replaced by its "id" value, so the request
				// carries just that id; an object without an id skips the request.
				if (request["from"].type != JSONObject.Type.STRING) {
					if (!request["from"].HasField("id")) continue;
					request["from"] = request["from"]["id"];
				}
				// i counts only kept requests, so skipped ones never cause a stray comma. The
				// result is an object keyed by each request's id, whose values are the full
				// requests.
				if (i > 0) json += ",";
				json += request["id"] + ":" + request.ToString();
				_appRequestIds[i] = request["id"].ToString();
				i++;
			}
			json += "}";
			_appRequests = WWW.EscapeURL(json);
			
			PerformLoginRequest();
		}
		
		/// <summary>
		/// Here _appRequests keeps its earlier value, or null if none was ever built, and login
		/// goes ahead.
		/// </summary>
		public void GetAllAppRequestFailure(string errorMessage) {
			// Don't concern ourselves with this; users can still play with a service error with the app requests system.
			PerformLoginRequest();
		}
		
		protected void PerformLoginRequest()
		{
			_alreadyReceivedLoginBonus = Singleton<UserInfo>.Instance.ReceivedFbInitialLoginBonus;
			
			string userInfo = "{\"name\":\"" + _fbProfile.Username + "\", \"gender\":\"" + _fbProfile.Gender + "\"" +
				",\"timezone\":\"timezone here\",\"locale\":\"locale here\",\"verified\":1}";
			
			var escapedProfileInfo = WWW.EscapeURL(userInfo);
			
			var request = new FacebookLoginMessage(_fbProfile.Fbuid, escapedProfileInfo, _appRequests, FB.AccessToken);
			Singleton<StormAPI>.Instance.PerformRequest(request, this);
		}
		
		#endregion
		
		//--------

		#region IAPIRequestObserver
		
		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			if(OnServerFBLoginSuccess!=null)OnServerFBLoginSuccess(_appRequestIds);
		}
		
		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			if(OnServerFBLoginFailed!=null)OnServerFBLoginFailed(response.ErrorMessage);
		}
		
		#endregion
	}
}
