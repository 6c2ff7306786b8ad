// Stand-in for Google Play Games' PlayGamesPlatform, as Social/SocialPlatformUtilsAndroid.cs calls it:
// set up with a configuration and activated once; sign-in itself goes through UnityEngine.Social.localUser
// (the engine stand-in's local profile). No Play Games service is reached: the leaderboard UI shows nothing
// and signing out ends only the activation.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform _instance;
		private static PlayGamesClientConfiguration _configuration;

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
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) {
		}

		public void SignOut() {
			_instance = null;
		}
	}
}
