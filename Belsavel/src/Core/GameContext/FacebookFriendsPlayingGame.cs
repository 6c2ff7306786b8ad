using System.Collections.Generic;
using Belsavel.Social;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
    /// <summary>
    /// The player's Facebook friends who play the game, keyed by fbuid, as the server sends them in
    /// the game context. Sending a request or gift marks a friend locally until the next update.
    /// </summary>
    public class FacebookFriendsPlayingGame : GameContextModel<FacebookFriendPlayingGameDictionaryMessage, FacebookFriendsPlayingGame>
    {
        /// <summary>
        /// Time.time of the last game-context update that carried this entry.
        /// </summary>
        public float lastUpdatedTime;

        private static readonly FacebookFriendPlayingGameDictionaryMessage _empty = new FacebookFriendPlayingGameDictionaryMessage();

        /// <summary>
        /// The friends by fbuid; an empty dictionary until the entry has arrived.
        /// </summary>
        public FacebookFriendPlayingGameDictionaryMessage FriendsPlayingGame
        {
            get { return Data ?? _empty; }
        }

        private void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
        }

        protected override void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            base.OnDestroy();
        }

        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            if (propertyName != null && updatedKeys.ContainsKey(propertyName))
            {
                lastUpdatedTime = Time.time;
            }
        }

        public FacebookFriendPlayingGameMessage FriendForFbuid(string fbuid)
        {
            FacebookFriendPlayingGameMessage friend;
            if (fbuid == null || !FriendsPlayingGame.data.TryGetValue(fbuid, out friend))
            {
                return null;
            }
            return friend;
        }

        public FacebookFriendPlayingGameMessage FriendForProfileId(string profileId)
        {
            if (string.IsNullOrEmpty(profileId))
            {
                return null;
            }
            foreach (var friend in FriendsPlayingGame.data.Values)
            {
                if (friend.profileId == profileId)
                {
                    return friend;
                }
            }
            return null;
        }

        /// <summary>
        /// Up to maxCount friends who can be sent a request now.
        /// </summary>
        public List<IFBUserProfile> RequestableFriends(int maxCount)
        {
            var friends = new List<IFBUserProfile>();
            foreach (var friend in FriendsPlayingGame.data.Values)
            {
                if (friends.Count >= maxCount)
                {
                    break;
                }
                if (!friend.cantSendRequest)
                {
                    friends.Add(friend);
                }
            }
            return friends;
        }

        /// <summary>
        /// Up to maxCount friends who can be sent a gift now.
        /// </summary>
        public List<IFBUserProfile> GiftableFriends(int maxCount)
        {
            var friends = new List<IFBUserProfile>();
            foreach (var friend in FriendsPlayingGame.data.Values)
            {
                if (friends.Count >= maxCount)
                {
                    break;
                }
                if (!friend.cantSendGift)
                {
                    friends.Add(friend);
                }
            }
            return friends;
        }
    }
}
