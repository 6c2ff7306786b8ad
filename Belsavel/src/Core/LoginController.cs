using System.Collections.Generic;
using Belsavel.Core.API;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Runs the game-server login, repeating it after a delay and backing off when timed-out logins
	/// fail.
	/// </summary>
	public class LoginController : Singleton<LoginController>, IAPIRequestObserver
	{
		//--------
		
		// Minimum seconds which must pass before login can occur again
		private const int kMinTimeBetweenLogins = 1;
		
		// Default time in seconds which must pass before a timed-out login will occur
		private const int kDefaultTimedOutLoginDelay = 4 * 60 * 60;	// 4 hours
		
		// Delay in seconds before a timed-out login is retried each time it fails
		private const int kDefaultTimedOutLoginRetryDelay = 1 * 60;	// 1 minute
		
		// The ceiling for successive timed-out login retries
		private const int kMaxTimedOutLoginRetryDelay = 1 * 60 * 60;	// 1 hour
		
		public UnityEngine.UI.Text statusText;
		
		// Use async login requests when possible
		[SerializeField]
		private bool _useAsyncLogin = false;
		
		//--------
		
		private string _systemDataVersion;
		private string _systemDataPatchId;
		
		private int _lastLoginTime;
		private int _lastTimedOutLoginAttemptTime;
		private int _timedOutLoginRetryDelay;
		private bool _isLoggingIn;
		
		//--------
		
		public bool LoginRequired { get; set; }
		
		// whether we should be using async login requests
		public bool UseAsyncLogin
		{
			get
			{
				// Async login is switched off while a connection error is recorded, even if it is
				// enabled.
				return _useAsyncLogin && ConnectionErrorHandler.lastErrorMessage == null;
			}
			set
			{
				_useAsyncLogin = value;
			}
		}
		
		// Amount of time in seconds that must pass after the last login for a timed-out login to occur
		public int TimedOutLoginDelay
		{
			get
			{
				// The server-supplied delay wins only when it is positive; zero or less falls back
				// to 4 hours.
				if(Singleton<SharedConstants>.Instance.IsAvailable() && 
					Singleton<SharedConstants>.Instance.TimedOutLoginDelay > 0)
				{
					return Singleton<SharedConstants>.Instance.TimedOutLoginDelay;
				}
				// default
				return kDefaultTimedOutLoginDelay;
			}
		}
		
		//--------

		#region MonoBehaviour

		private void Awake()
		{
			// listen for game context updates
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;

			_lastLoginTime = 0;
			_isLoggingIn = false;
			_lastTimedOutLoginAttemptTime = 0;
			_timedOutLoginRetryDelay = kDefaultTimedOutLoginRetryDelay;
		}
		
		protected override void OnDestroy()
		{
			// unbind game context update
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			base.OnDestroy();
		}

		protected void Update()
		{
			// check to login after the allotted login time
			if(ShouldPerformTimedOutLogin())
			{
				PerformTimedOutLogin();
			}
		}

		#endregion

		#region Callbacks
		
		private void PerformTimedOutLogin()
		{
			// throttle timed-out login attempts
			_lastTimedOutLoginAttemptTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
			
			Login();
		}
		
		/// <summary>
		/// All three must hold: no login in flight, the delay passed since the last success, and
		/// the retry delay passed since the last attempt.
		/// </summary>
		private bool ShouldPerformTimedOutLogin()
		{
			int currentTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
			return (_isLoggingIn == false) &&
				(currentTime - _lastLoginTime) > TimedOutLoginDelay && 
				(currentTime > (_lastTimedOutLoginAttemptTime + _timedOutLoginRetryDelay));
		}
		
		//--------
		
		private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if(updatedKeys.ContainsKey("SystemDataVersion"))
			{
				_systemDataVersion = updatedKeys["SystemDataVersion"] as string;
			}
			if(updatedKeys.ContainsKey("SystemDataPatchId"))
			{
				_systemDataPatchId = updatedKeys["SystemDataPatchId"] as string;
			}
		}
		
		#endregion
		
		//--------
		
		public static event StormAPI.APIRequestCallback OnLoginSuccess = delegate{};
		public static event StormAPI.APIRequestCallback OnLoginError = delegate{};

		public void Login()
		{
			if(CanLogin() == false)
			{
				return;
			}

			_isLoggingIn = true;

			// perform login
			var loginMessage = new LoginMessage();
			// With no known version, "0" is sent so the server treats the client as holding no
			// system data.
			loginMessage.systemDataVersion = !string.IsNullOrEmpty(_systemDataVersion) ? _systemDataVersion : "0";
			loginMessage.systemDataPatchId = !string.IsNullOrEmpty(_systemDataPatchId) ? _systemDataPatchId : string.Empty;
			Singleton<StormAPI>.Instance.PerformRequest(loginMessage, this);
			if (Debug.isDebugBuild && statusText != null)
			{
				statusText.text = "Loading...";
				statusText.color = Color.black;
			}
		}

		private bool CanLogin()
		{
			int timeSinceLast = Mathf.RoundToInt(Time.realtimeSinceStartup) - _lastLoginTime;
			// Refuses overlapping logins and any login within 1 second of the last success.
			return (_isLoggingIn == false) && !(timeSinceLast < kMinTimeBetweenLogins);
		}
		
		//--------

		#region IAPIRequestObserver
		
		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			if (Debug.isDebugBuild && statusText != null)
			{
				statusText.text = "Success!";
				statusText.color = Color.green;
			}
			// Store last login time
			_lastLoginTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
			// Success clears the flag and restarts back-off, so the next timed-out login waits the
			// full delay.
			_isLoggingIn = false;

			// reset the retry delay
			_timedOutLoginRetryDelay = kDefaultTimedOutLoginRetryDelay;

			OnLoginSuccess(request, response);
		}
		
		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			if (Debug.isDebugBuild && statusText != null)
			{
				statusText.text = "Error: " + response.ErrorMessage.message;
				statusText.color = Color.red;
			}
			_isLoggingIn = false;
			
			// increase the delay before retrying failed timed out logins
			if(_timedOutLoginRetryDelay < kMaxTimedOutLoginRetryDelay)
			{
				_timedOutLoginRetryDelay *= 2;
			}
			
			OnLoginError(request, response);
		}
		
		#endregion
	}
	
    /// <summary>
    /// Typed key prefixes, so items and quests with the same identifier are stored under separate
    /// preference keys.
    /// </summary>
    public class SeenFlagType
    {
        readonly string _name;
        
        private SeenFlagType(string name) { _name = name; }
        
        public static readonly SeenFlagType Item = new SeenFlagType("seenItem_");
        public static readonly SeenFlagType Quest = new SeenFlagType("seenQuest_");

        public override string ToString()
        {
            return _name;
        }
    }

    public static class SeenFlagManager
    {
        public static bool HasSeen(string identifier, SeenFlagType type)
        {
            // A key that was never set reads as 0, so an unknown identifier counts as unseen.
            return PlayerPrefs.GetInt(type.ToString() + identifier) == 0 ? false : true; 
        }

        public static void MarkSeen(string identifier, SeenFlagType type, bool hasSeen = true)
        {

            PlayerPrefs.SetInt(type.ToString() + identifier, hasSeen ? 1 : 0);
        }
    }
}
