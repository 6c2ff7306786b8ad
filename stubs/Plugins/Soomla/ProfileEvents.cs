// Stand-in for Soomla Profile's ProfileEvents, as Core/FBLoginLinker.cs, Core/FBFriendUpdater.cs,
// Game/FBLogoutLinker.cs, Game/PreGameLoginScreenView.cs and Game/UI/WorldMapView.cs subscribe to them
// (+= and -=). No social network is reached, so nothing here raises them; they are plain delegate fields,
// so a test's own call may raise one (e.g. OnLoginFinished with a local UserProfile).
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
