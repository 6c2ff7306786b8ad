/*
 * Protobuf message holding a level's scores as a string-to-int dictionary, and LevelMessage
 * returns this same instance.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	[ProtoContract]
	public class LevelsLeaderboardLevelMessage : ProtobufMessage, ILevelsLeaderboardLevelMessage
	{
		[ProtoMember(1)] public StringToIntDictionaryMessage scores;
		
		public LevelsLeaderboardLevelMessage LevelMessage { get { return this; } }
	}
}
