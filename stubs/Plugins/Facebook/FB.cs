// Stand-in for the Facebook SDK's global FB class (6.x style), as Core/FBLoginLinker.cs, Game/InboxController.cs,
// Levels/LevelsLeaderboard(Controller).cs and Social/FacebookHelper.cs read it. Facebook is never reached: the
// account on this device is a local profile, LocalProfileId, which UserId names unless set otherwise (a test may
// set it empty: no account on the device). A login gives a local AccessToken. The SDK keeps its session on the
// device, so both are kept in PlayerPrefs and a started app is still connected.
using UnityEngine;

public static class FB
{
	/// <summary>
	/// The Facebook account of this device's local profile.
	/// </summary>
	public const string LocalProfileId = "100000000000001";

	private const string AccessTokenKey = "FB.AccessToken";
	private const string UserIdKey = "FB.UserId";

	/// <summary>
	/// The session's token; empty while logged out.
	/// </summary>
	public static string AccessToken {
		get { return PlayerPrefs.GetString(AccessTokenKey, ""); }
		set { PlayerPrefs.SetString(AccessTokenKey, value ?? ""); }
	}

	/// <summary>
	/// The account on this device; empty when there is none.
	/// </summary>
	public static string UserId {
		get { return PlayerPrefs.GetString(UserIdKey, LocalProfileId); }
		set { PlayerPrefs.SetString(UserIdKey, value ?? ""); }
	}
}
