/*
 * Keeps the friends leaderboard model current and answers two lookups on it: the leaderboard entry
 * for a level, and the Facebook ids of friends whose furthest level is a given level. The Facebook
 * friend events each send a new leaderboard request: a failed friend fetch, a successful server
 * friend update and a failed one. The furthest-level lookup is built lazily from the friends map.
 * It is dropped whenever a game context update includes the "Leaderboard" key, so the next lookup
 * rebuilds it from the new data.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Levels
{
    public class LevelsLeaderboard : GameContextModel<ILevelsLeaderboardMessage, LevelsLeaderboard> {
        /// <summary>
        /// Cache mapping a furthest level to the ids of friends at that level; null means not built
        /// yet.
        /// </summary>
        private Dictionary<int, List<string>> _friendFurthestLevelProgress = null;

        private void Awake() {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
            FBFriendUpdater.OnFBGetFriendsFailed += OnFBGetFriendsFailed;
            FBFriendUpdater.OnServerFBFriendsUpdatedSuccess += OnFBFriendsUpdatedSuccess;
            FBFriendUpdater.OnServerFBFriendsUpdatedFailed += OnServerFBFriendsUpdatedFailed;
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            FBFriendUpdater.OnFBGetFriendsFailed -= OnFBGetFriendsFailed;
            FBFriendUpdater.OnServerFBFriendsUpdatedSuccess -= OnFBFriendsUpdatedSuccess;
            FBFriendUpdater.OnServerFBFriendsUpdatedFailed -= OnServerFBFriendsUpdatedFailed;
        }

        /// <summary>
        /// Builds the cache on first read. While Data is null the cache stays null and is retried
        /// on the next read, and a missing friends map yields an empty cache. Entries that are not
        /// friend messages are skipped. Example: friends A and B at level 5 and C at level 7 give
        /// {5: [A, B], 7: [C]}.
        /// </summary>
        private Dictionary<int, List<string>> _FriendFurthestLevelProgress {
            set { _friendFurthestLevelProgress = value; }
            get {
                if(_friendFurthestLevelProgress == null && Data != null) {
                    _friendFurthestLevelProgress = new Dictionary<int, List<string>>();
                    LevelsLeaderboardFriendMapMessage friendScoreMap = this.Data.LeaderboardMessage.friends;
                    if(friendScoreMap != null) {
                        foreach(var pair in friendScoreMap.data) {
                            var friendEntry = pair.Value as ILevelsLeaderboardFriendMessage;
                            if(friendEntry == null) continue;

                            List<string> fbuidList = _friendFurthestLevelProgress.GetValueOrDefault(friendEntry.FriendMessage.furthestLevel);
                            if(fbuidList == null) {
                                fbuidList = new List<string>();
                                _friendFurthestLevelProgress.Add(friendEntry.FriendMessage.furthestLevel, fbuidList);
                            }
                            fbuidList.Add(pair.Key);
                        }
                    }
                }
                return _friendFurthestLevelProgress;
            }
        }

        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
            if(updatedKeys.ContainsKey("Leaderboard")) _friendFurthestLevelProgress = null;
        }

        private void OnFBGetFriendsFailed(string message) {
            GetLeaderboard();
        }

        private void OnServerFBFriendsUpdatedFailed(ErrorMessage message) {
            GetLeaderboard();
        }

        private void OnFBFriendsUpdatedSuccess(){
            GetLeaderboard();
        }

        private void GetLeaderboard() {
            var leaderboardMessage = new GetLeaderboardMessage(FB.AccessToken);
            Singleton<StormAPI>.Instance.PerformRequest(leaderboardMessage, null);
        }

        public ILevelsLeaderboardLevelMessage LeaderboardForLevel(int level) {
            if(Data == null) return null;
            LevelsLeaderboardLevelMapMessage leaderboardLevelMap = this.Data.LeaderboardMessage.progress;
            // Returns null when there is no data, no progress map or no entry for the level, or
            // when the entry is not a level leaderboard message.
            return leaderboardLevelMap == null || leaderboardLevelMap.data == null ? null : leaderboardLevelMap.data.GetValueOrDefault<int, object>(level) as ILevelsLeaderboardLevelMessage;
        }

        public List<string> FbuidsForFurthestLevel(int level) {
            if(_FriendFurthestLevelProgress == null) return null;
            return _FriendFurthestLevelProgress.GetValueOrDefault<int, List<string>>(level);
        }
    }
}
