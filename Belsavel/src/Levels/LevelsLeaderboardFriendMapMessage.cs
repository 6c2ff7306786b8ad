/*
 * Protobuf dictionary with string keys and untyped friend leaderboard values.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	[ProtoContractTemplate(true)]
	public class LevelsLeaderboardFriendMapMessage: ProtobufDictionary<string, object>
	{
	}
}
