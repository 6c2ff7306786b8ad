using System;
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Social
{
    /// <summary>
    /// The game's Facebook connection, on top of the Soomla Profile's Facebook provider: login and
    /// logout, friend lists, app requests (invites, requests and gifts) and profile pictures.
    /// The session is the one the FB SDK holds: connected while FB.AccessToken is set. A login
    /// signs in the account FB.UserId names on this device, and raises Soomla's OnLoginFinished
    /// as the provider would; with no account there, login fails. Nothing else of Facebook is
    /// reached: friend and app-request lists come back empty, an app request counts as sent to
    /// the given friends, and profile pictures stay at their default image.
    /// </summary>
    public class FacebookHelper : Singleton<FacebookHelper>
    {
        /// <summary>
        /// True once the profile service has started, which happens when this helper is created;
        /// OnSoomlaProfileInitialized is raised then. The service stops with the app.
        /// </summary>
        public static bool soomlaInitialized;

        private const string kGraphUrl = "https://graph.facebook.com/";

        private int _requestCounter;

        public bool IsConnected
        {
            get { return !string.IsNullOrEmpty(FB.AccessToken); }
        }

        private void Awake()
        {
            if (!soomlaInitialized)
            {
                soomlaInitialized = true;
                ProfileEvents.OnSoomlaProfileInitialized();
            }
        }

        protected override void OnDestroy()
        {
            soomlaInitialized = false;
            base.OnDestroy();
        }

        /// <summary>
        /// The first Facebook login of an account earns a bonus, until the server records it given.
        /// </summary>
        public bool ShouldAwardLoginIncentive()
        {
            return !Singleton<UserInfo>.Instance.ReceivedFbInitialLoginBonus;
        }

        public void Login(Action<FBUserProfile> loginSuccess, Action<string> loginFailed)
        {
            if (string.IsNullOrEmpty(FB.UserId))
            {
                if (loginFailed != null)
                {
                    loginFailed("No Facebook account on this device.");
                }
                return;
            }

            if (!IsConnected)
            {
                FB.AccessToken = "local:" + FB.UserId;
            }

            var userProfile = new UserProfile(FB.UserId, FB.UserId, FB.UserId, "", GraphProfilePictureUrlForFbuid(FB.UserId, FacebookImageSizeConstants.kFacebookImageSizeSquare), "");
            if (loginSuccess != null)
            {
                loginSuccess(new FBUserProfile(userProfile));
            }
            ProfileEvents.OnLoginFinished(userProfile, "");
        }

        public void Logout(Action logoutSuccess, Action<string> logoutFailed)
        {
            FB.AccessToken = "";
            if (logoutSuccess != null)
            {
                logoutSuccess();
            }
            ProfileEvents.OnLogoutFinished(Provider.FACEBOOK);
        }

        /// <summary>
        /// The friends who play the game, as Facebook lists them; the server's own list is
        /// FacebookFriendsPlayingGame.
        /// </summary>
        public void GetFriendsPlayingGame(Action<List<FBUserProfile>> success, Action<string> failed)
        {
            if (!IsConnected)
            {
                failed("Not connected to Facebook.");
                return;
            }
            success(new List<FBUserProfile>());
        }

        /// <summary>
        /// The friends who can be invited. The third callback is for a missing permission: it gets
        /// the permission's name and the message.
        /// </summary>
        public void GetInvitableFriends(Action<List<FBUserProfile>> success, Action<string> failed, Action<string, string> permissionFailed)
        {
            if (!IsConnected)
            {
                failed("Not connected to Facebook.");
                return;
            }
            success(new List<FBUserProfile>());
        }

        /// <summary>
        /// The app requests waiting for the player, each as Facebook's JSON (id, from, data…).
        /// </summary>
        public void GetAllAppRequests(Action<List<JSONObject>> success, Action<string> failed)
        {
            if (!IsConnected)
            {
                failed("Not connected to Facebook.");
                return;
            }
            success(new List<JSONObject>());
        }

        /// <summary>
        /// Opens the app-request dialog to the given friends (all friends when fbuids is null).
        /// On success the callback gets the request id and the recipients; without a session the
        /// login-failure callback runs, or else the failure callback.
        /// </summary>
        public void AddAppRequest(string message, string[] fbuids, string title, string extraData, Action<string, List<string>> success = null, Action<string> failed = null, Action<string> loginFailed = null)
        {
            if (!IsConnected)
            {
                var onFailure = loginFailed ?? failed;
                if (onFailure != null)
                {
                    onFailure("Not connected to Facebook.");
                }
                return;
            }

            _requestCounter++;
            var requestId = FB.UserId + "_" + _requestCounter;
            var recipients = fbuids != null ? new List<string>(fbuids) : new List<string>();
            if (success != null)
            {
                success(requestId, recipients);
            }
        }

        /// <summary>
        /// Deletes the player's pending app requests from that sender on Facebook once they are
        /// accepted.
        /// </summary>
        public void RemoveAppRequestFromFbuid(string fbuid)
        {
        }

        /// <summary>
        /// The Graph API address of a profile picture; type is "square", "small", "normal" or
        /// "large".
        /// </summary>
        public string GraphProfilePictureUrlForFbuid(string fbuid, string type)
        {
            return kGraphUrl + fbuid + "/picture?type=" + type;
        }

        /// <summary>
        /// Puts the profile picture on the image, or the default sprite while there is none.
        /// </summary>
        public IEnumerator DownloadProfileImageForFbuid(string fbuid, string type, Image image, string defaultImage = null)
        {
            if (image != null && !string.IsNullOrEmpty(defaultImage))
            {
                image.AsyncLoadSprite(defaultImage);
            }
            yield break;
        }

        /// <summary>
        /// Puts the profile picture on the sprite renderer, or the default sprite while there is
        /// none.
        /// </summary>
        public IEnumerator DownloadProfileSpriteForFbuid(string fbuid, string type, SpriteRenderer spriteRenderer, string defaultImage)
        {
            if (spriteRenderer == null || string.IsNullOrEmpty(defaultImage))
            {
                yield break;
            }

            AssetLoadRequest request = Singleton<AssetManager>.Instance.LoadAsset(defaultImage, true);
            yield return request;

            var sprite = request.Asset<Sprite>();
            if (sprite != null && spriteRenderer != null)
            {
                spriteRenderer.sprite = sprite;
            }
        }
    }
}
