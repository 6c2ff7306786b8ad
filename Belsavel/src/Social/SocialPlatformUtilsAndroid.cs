using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using Belsavel.Core;

using UnityEngine;

namespace Belsavel.Social
{
	public class SocialPlatformUtilsAndroid : SocialPlatformUtils
	{
		public override void Initialize()
		{
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
			// The configuration is installed before Activate so the platform starts with it.
			PlayGamesPlatform.InitializeInstance(config);

			// Activate the Play Games platform. This will make it the
			// default implementation of Social.Active.
			PlayGamesPlatform.Activate();
		}
		public override void Authenticate(Action<bool> callback)
		{
			// The argument is a success/failure call back.
			UnityEngine.Social.localUser.Authenticate((bool success) =>
			{
				// A null callback is allowed; the sign-in result is then dropped.
				if (callback != null)
				{
					callback(success);
				}
			});
		}
		public override bool Authenticated()
		{
			return UnityEngine.Social.localUser.authenticated;
		}

		public override void ShowLeaderboardUI(string leaderboardName)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardName);
		}

		public override void ReportScore(long highScore, string leaderboardName, Action<bool> callback)
		{
			// A null leaderboard name returns without reporting, so callback is never invoked.
			if (leaderboardName == null)
				return;

			UnityEngine.Social.ReportScore(highScore, leaderboardName, callback);
		}

		/// <summary>
		/// A single report at full progress unlocks the achievement outright; no partial progress
		/// is ever sent.
		/// </summary>
		public override void UnlockAchievement(string achievementName, Action<bool> callback)
		{
			// To achieve a proper UI, we set the progress to 100% here
			UnityEngine.Social.ReportProgress(achievementName, 100f, callback);
		}
		
		public override void ShowAchievementUI()
		{
			UnityEngine.Social.ShowAchievementsUI();
		}

		public override void SignOut()
		{
			PlayGamesPlatform.Instance.SignOut();
		}
	}
}
