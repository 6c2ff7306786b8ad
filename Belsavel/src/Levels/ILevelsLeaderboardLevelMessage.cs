/*
 * Gives read-only access to a LevelsLeaderboardLevelMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	public interface ILevelsLeaderboardLevelMessage
	{
		LevelsLeaderboardLevelMessage LevelMessage { get; }
	}
}
