/*
 * Implements the abstract social-platform contract with empty bodies, so code holding a
 * SocialPlatformUtils reference can make every call with no platform service behind it.
 */
using System;
using Prime31;

using Belsavel.Core;

namespace Belsavel.Social
{
	/// <summary>
	/// Every call does nothing, Authenticated always returns false, and callbacks are never
	/// invoked.
	/// </summary>
	public class SocialPlatformUtilsDefault : SocialPlatformUtils
	{
		public override void Initialize()
		{
		}

		public override void Authenticate(Action<bool> callback)
		{
		}

		public override bool Authenticated()
		{
			// Returning false means any caller checking sign-in sees a signed-out user.
			return false;
		}

		public override void ShowLeaderboardUI(string leaderboardName)
		{
		}

		public override void ReportScore(long highScore, string leaderboardName, Action<bool> callback)
		{
		}

		public override void UnlockAchievement(string achievementName, Action<bool> callback)
		{
		}

		public override void ShowAchievementUI()
		{
		}

		public override void SignOut()
		{
		}
	}
}
