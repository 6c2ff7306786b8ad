/*
 * Holds one leaderboard row's data. CantSendGift returns true when the row has no Facebook id,
 * when the friends-playing-game service is missing or unavailable, or when that service has no
 * friend for the id. Otherwise it returns that friend's cantSendGift flag.
 */
using Belsavel.Core.GameContext;
using UnityEngine;

namespace Belsavel.Levels
{
    public class LevelsLeaderboardItemController 
    {
        public int     place;
        public string  name;
        public int     score;
        public string  fbuid;
        public int     giftItemId;
        public string  giftMessage;
        public string  giftDialogTitle;

        public bool CantSendGift()
        {
             if (string.IsNullOrEmpty(fbuid))
                 return true;
             
             if(Singleton<FacebookFriendsPlayingGame>.Instance != null && Singleton<FacebookFriendsPlayingGame>.Instance.IsAvailable()) {
                 var friend = Singleton<FacebookFriendsPlayingGame>.Instance.FriendForFbuid(fbuid);
                 if(friend != null) return friend.cantSendGift;
             }
             return true;
        }
    }
}
