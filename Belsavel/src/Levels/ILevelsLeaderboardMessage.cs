/*
 * Gives read-only access to a LevelsLeaderboardMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelsLeaderboardMessage
	{
		LevelsLeaderboardMessage LeaderboardMessage { get; }
	}
}
