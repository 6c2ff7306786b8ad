/*
 * Declares the social platform operations as abstract methods and hands out one shared instance,
 * created on first use.
 */
using System;
using Prime31;

using Belsavel.Core;

namespace Belsavel.Social
{
	public abstract class SocialPlatformUtils
	{
		public abstract void Initialize();
		public abstract void Authenticate(Action<bool> callback);
		public abstract bool Authenticated();
		public abstract void ShowLeaderboardUI(string leaderboardName);
		public abstract void ReportScore(long highScore, string leaderboardName, Action<bool> callback);
		public abstract void UnlockAchievement(string achievementName, Action<bool> callback);
		public abstract void ShowAchievementUI();
		public abstract void SignOut();

		private static SocialPlatformUtils _instance;
		public static SocialPlatformUtils Instance
		{
			get
			{
				if (_instance == null)
				{
					// Every caller gets the Android implementation here; Initialize is not called
					// by this getter, so it is left to the caller.
					_instance = new SocialPlatformUtilsAndroid();
				}
				return _instance;
			}
		}
	}
}
