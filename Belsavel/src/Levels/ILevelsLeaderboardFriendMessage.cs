/*
 * Gives read-only access to a LevelsLeaderboardFriendMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelsLeaderboardFriendMessage
	{
		LevelsLeaderboardFriendMessage FriendMessage { get; }
	}
}
