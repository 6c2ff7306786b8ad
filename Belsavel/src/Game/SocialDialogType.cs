/*
 * Social dialog kinds with explicit values 0 to 5.
 */
namespace Belsavel.Game
{
	public enum SocialDialogType
	{
		FBConnect = 0,
		Inbox = 1,
		SendLives = 2,
		AskForLives = 3,
		Invite = 4,
		Dailies = 5,
	}
}
