/*
 * Protobuf message for the friends leaderboard: a creation time (tag 1), a friends map (tag 2) and
 * a per-level progress map (tag 3). LeaderboardMessage returns the instance itself.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
    [ProtoContract]
    public class LevelsLeaderboardMessage : ProtobufMessage, ILevelsLeaderboardMessage {
            
        [ProtoMember(1)]
        public int creationTime;
            
        [ProtoMember(2)]
        public LevelsLeaderboardFriendMapMessage friends;
            
        [ProtoMember(3)]
        public LevelsLeaderboardLevelMapMessage progress;

        public LevelsLeaderboardMessage() {}

        public LevelsLeaderboardMessage LeaderboardMessage {
            get {
                return this;
            }
        }
    }
}
