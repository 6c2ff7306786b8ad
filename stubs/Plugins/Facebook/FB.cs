// Stand-in for the Facebook SDK's global FB class (6.x style), as Core/FBLoginLinker.cs, Game/InboxController.cs
// and Levels/LevelsLeaderboard(Controller).cs read it. Login goes through Soomla and never reaches Facebook,
// so no one is logged in: AccessToken and UserId are empty until a test sets them for a local profile.
public static class FB
{
	private static string _accessToken = "";
	private static string _userId = "";

	public static string AccessToken {
		get { return _accessToken; }
		set { _accessToken = value ?? ""; }
	}

	public static string UserId {
		get { return _userId; }
		set { _userId = value ?? ""; }
	}
}
