/*
 * Keeps the game server's record of the player's Facebook friends who also play the game up to
 * date. A fetch of those friends starts when the Soomla profile finishes initializing while
 * connected, or after FBLoginLinker reports a server login. The list is built into a JSON object,
 * URL-escaped and sent as a FacebookUpdateGameFriendsMessage, and each outcome is re-raised
 * through a static event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.API;
using Belsavel.Social;

namespace Belsavel.Core
{
	public class FBFriendUpdater : MonoBehaviour, IAPIRequestObserver
	{
		private FBUserProfile _fbProfile;
		
		//--------
		
		public delegate void FBGetFriendsFailedCallback(string message);
		public delegate void FBFriendsUpdatedEventCallback();
		public delegate void FBFriendsUpdatedFailedCallback(ErrorMessage message);
		
		/// <summary>
		/// Empty initial handlers let these events be raised with no subscribers.
		/// </summary>
		public static event FBGetFriendsFailedCallback OnFBGetFriendsFailed = delegate{};
		public static event FBFriendsUpdatedEventCallback OnServerFBFriendsUpdatedSuccess = delegate{};
		public static event FBFriendsUpdatedFailedCallback OnServerFBFriendsUpdatedFailed = delegate{};
		
		//--------
		
		#region MonoBehaviour
		
		private void Awake()
		{
			// Paired with the removals in OnDestroy so these static events stop calling a
			// destroyed object.
			FBLoginLinker.OnServerFBLoginSuccess += HandleOnServerFBLoginSuccess;
			Soomla.Profile.ProfileEvents.OnSoomlaProfileInitialized += CheckIfConnected;
		}

		private void OnDestroy()
		{
			FBLoginLinker.OnServerFBLoginSuccess -= HandleOnServerFBLoginSuccess;
			Soomla.Profile.ProfileEvents.OnSoomlaProfileInitialized -= CheckIfConnected;
		}
		
		#endregion
		
		#region Event Handlers
		void CheckIfConnected(){
			// Without a connection no fetch starts here; HandleOnServerFBLoginSuccess is the other
			// path that starts one.
			if(FacebookHelper.Instance.IsConnected)
				FacebookHelper.Instance.GetFriendsPlayingGame(DidGetFriendsPlayingGameSuccess, DidGetFriendsPlayingGameFailure);
		}
		
		public void HandleOnServerFBLoginSuccess(string[] appRequests)
		{
			FacebookHelper.Instance.GetFriendsPlayingGame(DidGetFriendsPlayingGameSuccess, DidGetFriendsPlayingGameFailure);
		}
		
		private void DidGetFriendsPlayingGameSuccess(List<FBUserProfile> fbFriends)
		{
			string json = SerializeFbFriendsIntoJSON(fbFriends);
			SendFBFriendListToServer(json);
		}
		
		private void DidGetFriendsPlayingGameFailure(string message)
		{
			OnFBGetFriendsFailed(message);
		}
		#endregion
		
		/// <summary>
		/// Maps each Fbuid to an object holding its displayName. For example, friends (1, Ann) and
		/// (2, Bo) give {"1":{"displayName": "Ann"},"2":{"displayName": "Bo"}}, and an empty list
		/// gives {}.
		/// </summary>
		private string SerializeFbFriendsIntoJSON(List<FBUserProfile> fbFriends)
		{
			string json = "{";
			int i = 0;
			foreach (FBUserProfile friend in fbFriends)
			{
				json += "\"" + friend.Fbuid + "\":{\"displayName\": \"" + friend.Username + "\"}";
				i++;
				// i counts written entries, so a comma goes between entries and never after the
				// last.
				if (i < fbFriends.Count)
					json += ",";
			}
			json += "}";
			
			return json;
		}

		private void SendFBFriendListToServer(string json)
		{
			var escapedJSON = WWW.EscapeURL(json);
			var request = new FacebookUpdateGameFriendsMessage(escapedJSON);
			Singleton<StormAPI>.Instance.PerformRequest(request, this);
		}
		
		//--------
		
		#region IAPIRequestObserver
		
		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			OnServerFBFriendsUpdatedSuccess();
		}
		
		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			OnServerFBFriendsUpdatedFailed(response.ErrorMessage);
		}
		
		#endregion
	}
}
