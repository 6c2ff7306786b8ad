using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
    /// <summary>
    /// The player's incoming Facebook requests and gifts, from the game context. Accepted items are
    /// removed locally at once; the server's next news replaces the lists.
    /// </summary>
    public class News : GameContextModel<NewsMessage, News>
    {
        /// <summary>
        /// Time.time of the last game-context update that carried the news.
        /// </summary>
        public float lastUpdatedTime;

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

        /// <summary>
        /// The received gifts; an empty list while there is no news.
        /// </summary>
        public List<GiftMessage> ReceivedGifts()
        {
            if (Data == null || Data.receivedGifts == null)
            {
                return new List<GiftMessage>();
            }
            return Data.receivedGifts;
        }

        /// <summary>
        /// The received requests; an empty list while there is no news.
        /// </summary>
        public List<ReceivedRequestMessage> ReceivedRequests()
        {
            if (Data == null || Data.receivedRequests == null)
            {
                return new List<ReceivedRequestMessage>();
            }
            return Data.receivedRequests;
        }

        public void RemoveRequestById(string requestId)
        {
            if (Data == null || Data.receivedRequests == null)
            {
                return;
            }
            Data.receivedRequests.RemoveAll(request => request.requestId == requestId);
        }

        public void RemoveGiftById(string giftId)
        {
            if (Data == null || Data.receivedGifts == null)
            {
                return;
            }
            Data.receivedGifts.RemoveAll(gift => gift.giftId == giftId);
        }
    }
}
