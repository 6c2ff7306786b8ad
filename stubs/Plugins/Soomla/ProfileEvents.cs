// Stand-in for Soomla Profile's ProfileEvents, as Core/FBLoginLinker.cs, Core/FBFriendUpdater.cs,
// Game/FBLogoutLinker.cs, Game/PreGameLoginScreenView.cs and Game/UI/WorldMapView.cs subscribe to them
// (+= and -=), and as Social/FacebookHelper.cs raises them in the Facebook provider's place (the profile
// service started, a local profile signed in or out): plain delegate fields.
using System;

namespace Soomla.Profile
{
	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized = delegate {};
		public static Action<UserProfile, string> OnLoginFinished = delegate {};
		public static Action<Provider> OnLogoutFinished = delegate {};
	}
}
