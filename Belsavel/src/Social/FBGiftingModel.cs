/*
 * Tracks Facebook social actions for the game: it builds lists of friends who can get a request or
 * gift, opens the app-request dialog, and records each action as a change event for the server.
 * Each public send or accept method first stores its item id, time limit or gift callback in
 * fields. It then calls a private Add...ChangeEvent method that reads those fields, updates cached
 * friend flags and the News inbox, queues an event with ChangeEventController, and raises
 * SocialChanged. Request cooldowns per recipient are kept in an in-memory map that filters the
 * invitable friend list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Social.ChangeEvents;

namespace Belsavel.Social
{
    /// <summary>
    /// Shared through Singleton&lt;FBGiftingModel&gt;; the fields set by one send or accept call
    /// persist until the next, so a later call of the same kind overwrites the item ids and pending
    /// lists of an earlier one.
    /// </summary>
    public class FBGiftingModel : Singleton<FBGiftingModel>, IAPIRequestObserver
    {
        /// <summary>
        /// Receives invitable friends that are not under cooldown, or, through
        /// RequestAllSendableFriends, playing friends followed by those.
        /// </summary>
        public delegate void FetchInvitableFriendsCallbackSuccess(List<IFBUserProfile> contactsData);
        /// <summary>
        /// Gets only the message text; the permission argument of a permission failure is dropped
        /// before it reaches here.
        /// </summary>
        public delegate void FetchInvitableFriendsCallbackFailed(string message);

        /// <summary>
        /// Requests picked by the latest AcceptRequests call; each call replaces the list rather
        /// than appending to it.
        /// </summary>
        private List<ReceivedRequestMessage> _requestsToSend;
        private List<GiftMessage> _giftsToResend;
        /// <summary>
        /// Maps a Facebook user id to the TimeUtils.Now value before which that user is left out of
        /// invitable friends. Held only in memory and never pruned, so expired entries stay but no
        /// longer filter anyone.
        /// </summary>
        private Dictionary<string, long> _fbuidToCooldown;
        /// <summary>
        /// Set by SendRequests just before AddSendRequestChangeEvent reads it, so each cooldown
        /// uses the limit of the current call.
        /// </summary>
        private int _timeLimitPerRequest;
        private int _sendGiftItemId;
        private int _sendRequestItemId;
        /// <summary>
        /// Invoked once per collected gift with its item id and quantity; when null, gifts are
        /// still removed and reported, just not granted through it.
        /// </summary>
        private Action<int, int> _receivedGiftAction;

        /// <summary>
        /// Starting with an empty delegate lets the Add methods raise it without a null check when
        /// nobody has subscribed.
        /// </summary>
        public static event Action SocialChanged = delegate { };

        /// <summary>
        /// Sends a news request with this model as observer; the observer callbacks below have
        /// empty bodies, so the response changes no state here.
        /// </summary>
        public void PollNewsMessage()
        {
            GetNewsMessage request = new GetNewsMessage();
            Singleton<StormAPI>.Instance.PerformRequest(request, this);
        }

        private Dictionary<string, long> FbuidToCooldown
        {
            // Created on first read, and created again if the setter was given null.
            get { return _fbuidToCooldown = _fbuidToCooldown ?? new Dictionary<string, long>(); }
            set { _fbuidToCooldown = value; }
        }

        /// <summary>
        /// Only lists received gifts not yet accepted, in News order; accepting them is done by
        /// AcceptAndResendGifts. Returns a new list on each call.
        /// </summary>
        public List<GiftMessage> AcceptAndResendGiftEntries()
        {
            var results = new List<GiftMessage>();
            foreach (var giftEntry in Singleton<News>.Instance.ReceivedGifts())
            {
                if (!giftEntry.hasAcceptedGift)
                {
                    results.Add(giftEntry);
                }
            }
            return results;
        }

        public List<ReceivedRequestMessage> RequestEntries()
        {
            var results = new List<ReceivedRequestMessage>();
            foreach (var requestEntry in Singleton<News>.Instance.ReceivedRequests())
            {
                if (!requestEntry.hasAcceptedRequest)
                {
                    results.Add(requestEntry);
                }
            }
            return results;
        }

        /// <summary>
        /// Get the friends of the user that play the game and are able to receive a request
        /// </summary>
        public List<IFBUserProfile> AvailableFriendsPlayingGame()
        {
            var availableFriends = new List<IFBUserProfile>();
            foreach (var friendPlayingGame in Singleton<FacebookFriendsPlayingGame>.Instance.FriendsPlayingGame.data)
            {
                // Set by AddSendRequestChangeEvent once a request goes out, so that friend stays
                // out of this list while the flag is set.
                if (friendPlayingGame.Value.cantSendRequest)
                {
                    continue;
                }
                availableFriends.Add(friendPlayingGame.Value);
            }
            return availableFriends;
        }

        public void RequestSendableInvitableFriends(FetchInvitableFriendsCallbackSuccess success, FetchInvitableFriendsCallbackFailed failed)
        {
            Singleton<FacebookHelper>.Instance.GetInvitableFriends((List<FBUserProfile> contactsData) =>
            {
                var friends = new List<IFBUserProfile>();
                foreach (var contact in contactsData)
                {
                    // Strict comparison: a request sent at Now 1000 with a 3600 limit stores 4600,
                    // so the contact is skipped at 2000 and offered again at exactly 4600.
                    if (FbuidToCooldown.ContainsKey(contact.Fbuid) && TimeUtils.Now < FbuidToCooldown[contact.Fbuid])
                    {
                        continue;
                    }
                    friends.Add(contact);
                }
                success(friends);
            }, (message) => { failed(message); }, (permission, message) => { failed(message); });
        }

        public void RequestAllSendableFriends(FetchInvitableFriendsCallbackSuccess success, FetchInvitableFriendsCallbackFailed failed)
        {
            // Playing friends are read only after the invitable fetch succeeds and are placed
            // first in the combined list; on failure success is never called.
            RequestSendableInvitableFriends((sendableInvitableFriends) =>
                                             {
                var sendableFriends = AvailableFriendsPlayingGame();
                sendableFriends.AddRange(sendableInvitableFriends);
                success(sendableFriends);
            }, (message) => { failed(message); }
                );
        }

        /// <summary>
        /// The fields must be assigned before AddSendRequestChangeEvent runs, since it reads them.
        /// The enumerable is walked three times (ToArray and two loops), so it has to yield the
        /// same ids on every pass.
        /// </summary>
        public void SendRequests(IEnumerable<string> fbuidsEnumerable, int timeLimitPerRequest, int sendRequestItemId, string message = "Send request", string dialogTitle = "Send", string extraData = null)
        {
            _timeLimitPerRequest = timeLimitPerRequest;
            _sendRequestItemId = sendRequestItemId;
            var fbuidsArray = fbuidsEnumerable.ToArray();
            // Flags and cooldowns are recorded before the dialog opens, so they apply whatever the
            // dialog later does.
            AddSendRequestChangeEvent(fbuidsEnumerable);
            Singleton<FacebookHelper>.Instance.AddAppRequest(message, fbuidsArray, dialogTitle, extraData);
        }

        /// <summary>
        /// Same flow as SendRequests but with no cooldown; only the cantSendGift flag of playing
        /// friends is set.
        /// </summary>
        public void SendGift(IEnumerable<string> fbuidsEnumerable, int sendGiftItemId, string message = "Send gift", string dialogTitle = "Send", string extraData = null)
        {
            _sendGiftItemId = sendGiftItemId;
            var fbuidsArray = fbuidsEnumerable.ToArray();
            AddSendGiftChangeEvent(fbuidsEnumerable);
            Singleton<FacebookHelper>.Instance.AddAppRequest(message, fbuidsArray, dialogTitle, extraData);
        }

        /// <summary>
        /// Ids not found in News, and requests with no sender Facebook id, are dropped. Senders are
        /// deduplicated: two requests from one sender are both accepted, but that sender appears
        /// once in the dialog.
        /// </summary>
        public void AcceptRequests(IEnumerable<string> requestIds, string message = "Accept request", string dialogTitle = "Accept", string extraData = null)
        {
            List<ReceivedRequestMessage> requests = Singleton<News>.Instance.ReceivedRequests();
            var requestSenderIdsHashSet = new HashSet<string>();
            _requestsToSend = new List<ReceivedRequestMessage>();
            foreach (string requestId in requestIds)
            {
                ReceivedRequestMessage receivedRequest = null;
                // Linear search per id, so cost grows with the number of ids times received
                // requests; the first match wins.
                foreach (var request in requests)
                {
                    if (request.requestId == requestId)
                    {
                        receivedRequest = request;
                        break;
                    }
                }
                if (receivedRequest == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(receivedRequest.senderFbuid))
                {
                    continue;
                }
                Singleton<FacebookHelper>.Instance.RemoveAppRequestFromFbuid(receivedRequest.senderFbuid);
                requestSenderIdsHashSet.Add(receivedRequest.senderFbuid);
                _requestsToSend.Add(receivedRequest);
            }
            var ephemeralRequestSenderIdsArray = new string[requestSenderIdsHashSet.Count];
            requestSenderIdsHashSet.CopyTo(ephemeralRequestSenderIdsArray);
            // Matching requests are removed from News inside this call, after the search loop has
            // finished.
            AddAcceptRequestChangeEvent(ephemeralRequestSenderIdsArray.ToList(), _requestsToSend);
            // Reached even when no sender qualified, in which case the recipient array is empty.
            Singleton<FacebookHelper>.Instance.AddAppRequest(message, ephemeralRequestSenderIdsArray, dialogTitle, extraData);
        }

        /// <summary>
        /// Unlike AcceptRequests, a found gift is kept for collection before the sender check, so a
        /// gift with no sender Facebook id is still granted and removed but adds no dialog
        /// recipient.
        /// </summary>
        public void AcceptAndResendGifts(IEnumerable<string> giftIds, Action<int, int> receivedGiftAction, string message = "Accept gift", string dialogTitle = "Accept", string extraData = null)
        {
            _receivedGiftAction = receivedGiftAction;
            List<GiftMessage> gifts = Singleton<News>.Instance.ReceivedGifts();
            var giftSenderIdsHashSet = new HashSet<string>();
            _giftsToResend = new List<GiftMessage>();
            foreach (string giftId in giftIds)
            {
                GiftMessage receivedGift = null;
                foreach (var gift in gifts)
                {
                    if (gift.giftId == giftId)
                    {
                        receivedGift = gift;
                        break;
                    }
                }
                if (receivedGift == null)
                {
                    continue;
                }
                _giftsToResend.Add(receivedGift);
                if (string.IsNullOrEmpty(receivedGift.senderFbuid))
                {
                    continue;
                }
                Singleton<FacebookHelper>.Instance.RemoveAppRequestFromFbuid(receivedGift.senderFbuid);
                giftSenderIdsHashSet.Add(receivedGift.senderFbuid);
            }
            // Runs before the dialog and invokes _receivedGiftAction for each gift, so items are
            // granted whatever the dialog later does.
            AddCollectAndResendGiftChangeEvent(_giftsToResend);
            // The dialog opens only if at least one collected gift had a sender id.
            if (giftSenderIdsHashSet.Count > 0)
            {
                var ephemeralRequestSenderIdsArray = new string[giftSenderIdsHashSet.Count];
                giftSenderIdsHashSet.CopyTo(ephemeralRequestSenderIdsArray);
                Singleton<FacebookHelper>.Instance.AddAppRequest(message, ephemeralRequestSenderIdsArray, dialogTitle, extraData);
            }
        }

        #region Server Requests
        /// <summary>
        /// Marks recipients who play the game, collects their profile ids for the server event, and
        /// sets a cooldown for every recipient, players or not.
        /// </summary>
        private void AddSendRequestChangeEvent(IEnumerable<string> recipients)
        {
            var friendsToSend = new List<string>();
            var recipientsEnumerator = recipients.GetEnumerator();
            while (recipientsEnumerator.MoveNext())
            {
                string fbuid = recipientsEnumerator.Current;
                FacebookFriendPlayingGameMessage iFriend = Singleton<FacebookFriendsPlayingGame>.Instance.FriendForFbuid(fbuid);
                if (iFriend != null)
                {
                    friendsToSend.Add(iFriend.profileId);
                    iFriend.cantSendRequest = true;
                }
            }
            foreach (string fbuid in recipients)
            {
                // A later send to the same id resets the expiry to that send's Now plus limit,
                // replacing the earlier value.
                FbuidToCooldown[fbuid] = TimeUtils.Now + _timeLimitPerRequest;
            }
            if (friendsToSend.Count > 0)
            {
                var sendRequestChangeEventMessage = new SendRequestChangeEventMessage(friendsToSend, _sendRequestItemId);
                Singleton<ChangeEventController>.Instance.AddChangeEvent(sendRequestChangeEventMessage);
            }
            SocialChanged();
        }

        private void AddSendGiftChangeEvent(IEnumerable<string> recipients)
        {
            var friendsToSend = new List<string>();
            var recipientsEnumerator = recipients.GetEnumerator();
            while (recipientsEnumerator.MoveNext())
            {
                string fbuid = recipientsEnumerator.Current;
                FacebookFriendPlayingGameMessage iFriend = Singleton<FacebookFriendsPlayingGame>.Instance.FriendForFbuid(fbuid);
                if (iFriend != null)
                {
                    friendsToSend.Add(iFriend.profileId);
                    iFriend.cantSendGift = true;
                }
            }
            if (friendsToSend.Count > 0)
            {
                var sendGiftChangeEventMessage = new SendGiftChangeEventMessage(friendsToSend, _sendGiftItemId);
                Singleton<ChangeEventController>.Instance.AddChangeEvent(sendGiftChangeEventMessage);
            }
            SocialChanged();
        }

        /// <summary>
        /// requestIds and senderProfileIds are filled together, so index i of one matches index i
        /// of the other. The event is queued even when both lists are empty.
        /// </summary>
        private void AddAcceptRequestChangeEvent(List<string> recipients, IEnumerable<ReceivedRequestMessage> requestsToSend)
        {
            var requestIds = new List<string>();
            var senderProfileIds = new List<string>();
            var requestsToSendEnumerator = requestsToSend.GetEnumerator();
            while (requestsToSendEnumerator.MoveNext())
            {
                ReceivedRequestMessage friendRequest = requestsToSendEnumerator.Current;
                if (recipients.Contains(friendRequest.senderFbuid))
                {
                    requestIds.Add(friendRequest.requestId);
                    senderProfileIds.Add(friendRequest.senderProfileId);
                    Singleton<News>.Instance.RemoveRequestById(friendRequest.requestId);
                }
            }
            var acceptRequestChangeEventMessage = new AcceptRequestChangeEventMessage(requestIds, senderProfileIds);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(acceptRequestChangeEventMessage);
            SocialChanged();
        }

        /// <summary>
        /// Each gift is removed from News and granted through _receivedGiftAction; then its sender,
        /// if a known playing friend, is marked cantSendGift, matching the app request the dialog
        /// sends back to that sender.
        /// </summary>
        private void AddCollectAndResendGiftChangeEvent(IEnumerable<GiftMessage> giftsToResend)
        {
            var requestIds = new List<string>();
            var senderProfileIds = new List<string>();
            var giftsToResendEnumerator = giftsToResend.GetEnumerator();
            while (giftsToResendEnumerator.MoveNext())
            {
                GiftMessage receivedGift = giftsToResendEnumerator.Current;
                requestIds.Add(receivedGift.giftId);
                senderProfileIds.Add(receivedGift.senderProfileId);
                Singleton<News>.Instance.RemoveGiftById(receivedGift.giftId);
                if (_receivedGiftAction != null)
                {
                    _receivedGiftAction(receivedGift.itemId, receivedGift.itemQuantity);
                }
                if (string.IsNullOrEmpty(receivedGift.senderFbuid))
                {
                    continue;
                }
                FacebookFriendPlayingGameMessage iFriend = Singleton<FacebookFriendsPlayingGame>.Instance.FriendForFbuid(receivedGift.senderFbuid);
                if (iFriend != null)
                {
                    iFriend.cantSendGift = true;
                }
            }
            var collectAndResendGiftChangeEventMessage = new CollectAndResendGiftChangeEventMessage(requestIds, senderProfileIds);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(collectAndResendGiftChangeEventMessage);
            SocialChanged();
        }
        #endregion

        #region IAPIRequestObserver
        public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
        }

        public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
        }
        #endregion
    }
}
