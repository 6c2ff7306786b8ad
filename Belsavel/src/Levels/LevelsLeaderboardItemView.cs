/*
 * Displays one leaderboard row. Configure fills in the place, first name and score, starts the
 * profile image download when the row has a Facebook id, and sets whether the gift button is
 * shown. When the row has a gift button, it listens for social changes and re-evaluates that
 * visibility each time. SendGift sends the row's gift item, message and dialog title to that
 * single friend.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Social;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Levels
{
    public class LevelsLeaderboardItemView : MonoBehaviour, IConfigurable<LevelsLeaderboardItemController>
    {
        [SerializeField]
        private Image _image;

        [SerializeField]
        private FontController _place;

        [SerializeField]
        private FontController _name;

        [SerializeField]
        private FontController _score;

        [SerializeField]
        private Button _giftButton;

        private LevelsLeaderboardItemController _controller;

        /// <summary>
        /// Unsubscribes whatever the gift button's state: it may be destroyed before this row.
        /// </summary>
        void OnDestroy() 
        {
            FBGiftingModel.SocialChanged -= OnSocialChanged;
            StopAllCoroutines();
        }

        public void Configure(LevelsLeaderboardItemController controller) {
            _controller = controller;

            _place.text = controller.place.ToString();

            //Show the first name only
            var words = controller.name.Split(' ');
            if (words.Length > 0)
            {
                _name.text= words[0];
            }
            else
            {
                _name.text= controller.name;
            }
            _score.text = controller.score.ToString();
            // A null or empty id starts no download and leaves the image unchanged.
            if(!string.IsNullOrEmpty(controller.fbuid)) { 
                StartCoroutine(Singleton<FacebookHelper>.Instance.DownloadProfileImageForFbuid(
                        controller.fbuid,
                        FacebookImageSizeConstants.kFacebookImageSizeLarge, 
                        _image,
                        null));
            }

            if(_giftButton != null){
                _giftButton.gameObject.SetActive(!_controller.CantSendGift());
                // The handler is removed before it is added, so configuring a reused row
                // several times leaves it subscribed once.
                FBGiftingModel.SocialChanged -= OnSocialChanged;
                FBGiftingModel.SocialChanged += OnSocialChanged;
            }
        }
	
        /// <summary>
        /// Relies on Configure having run, since it reads the stored controller.
        /// </summary>
        public void SendGift()
        {
            var recipientFbuids = new List<string>();
            recipientFbuids.Add(_controller.fbuid);
            Singleton<FBGiftingModel>.Instance.SendGift(recipientFbuids, _controller.giftItemId, _controller.giftMessage, _controller.giftDialogTitle, null);
        }
        
        /// <summary>
        /// Only subscribed when a gift button exists, so _giftButton is set here.
        /// </summary>
        void OnSocialChanged()
        {
            _giftButton.gameObject.SetActive(!_controller.CantSendGift());
        }
    }
}
