// Stand-in for Google Play Games' PlayGamesClientConfiguration, as Social/SocialPlatformUtilsAndroid.cs
// builds it: new Builder().Build(), with no options set.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
