/*
 * Protobuf message holding a friend's furthest level, and FriendMessage returns this same
 * instance.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
	[ProtoContract]
	public class LevelsLeaderboardFriendMessage : ProtobufMessage, ILevelsLeaderboardFriendMessage
	{
		[ProtoMember(1)] public int furthestLevel;
		
		public LevelsLeaderboardFriendMessage FriendMessage { get { return this; } }
	}
}
