/*
 * Game context model over AppUserInfoMessage data with no members of its own.
 */
using Belsavel.Core;

namespace Belsavel.Game
{
	public class AppLevelProgress : Belsavel.Core.GameContextModel<AppUserInfoMessage, AppLevelProgress>
	{
	}
}
