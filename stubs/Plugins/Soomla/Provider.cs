// Stand-in for Soomla Profile's Provider, the social network of a profile (Game/FBLogoutLinker.cs takes it
// as a parameter).
namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK,
		GOOGLE,
		TWITTER
	}
}
