// Stand-in for Google Play Games' PlayGamesPlatform, as Social/SocialPlatformUtilsAndroid.cs calls it:
// set up with a configuration and activated once, which makes it UnityEngine.Social.Active, so that sign-in,
// scores and achievements go through it. No Play Games service is reached: signing in signs in a local
// profile, reports succeed while signed in, the leaderboard and achievement UIs show nothing, and signing out
// signs the profile out.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private class PlayGamesLocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id { get { return "local"; } }
			public string userName { get { return "Local Player"; } }

			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				if (callback != null) {
					callback(true);
				}
			}
		}

		private static PlayGamesPlatform _instance;
		private static PlayGamesClientConfiguration _configuration;

		private readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance {
			get {
				if (_instance == null) {
					_instance = new PlayGamesPlatform();
				}
				return _instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			_configuration = configuration;
		}

		public static PlayGamesPlatform Activate() {
			UnityEngine.Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser {
			get { return _localUser; }
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (callback != null) {
				callback(_localUser.authenticated);
			}
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (callback != null) {
				callback(_localUser.authenticated);
			}
		}

		public void ShowAchievementsUI() {
		}

		public void ShowLeaderboardUI() {
		}

		public void ShowLeaderboardUI(string leaderboardId) {
		}

		public void SignOut() {
			_localUser.authenticated = false;
		}
	}
}
