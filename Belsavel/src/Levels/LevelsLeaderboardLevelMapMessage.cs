/*
 * Protobuf dictionary with int keys and untyped level leaderboard values.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	[ProtoContractTemplate(true)]
	public class LevelsLeaderboardLevelMapMessage: ProtobufDictionary<int, object>
	{
	}
}
