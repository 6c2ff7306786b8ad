/*
 * Fills the mandatory notice dialog from a MandatoryNoticeMessage and forwards its button press to
 * the controller. MandatoryNoticeViewConfig carries the controller and the message into Configure.
 */
using Belsavel.UI;
using EngineUI = Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using UILayoutGroup = UnityEngine.UI.HorizontalOrVerticalLayoutGroup;

namespace Belsavel.DisplayNotice.UI
{
    public class MandatoryNoticeViewConfig
    {
        public MandatoryNoticeViewController controller;

        public MandatoryNoticeMessage message;
    }

    public class MandatoryNoticeView : MonoBehaviour, IConfigurable<MandatoryNoticeViewConfig>
    {
        [SerializeField] private FontController headerText;
        [SerializeField] private FontController bodyText;
        [SerializeField] private FontController buttonText;
        [SerializeField] private Image headerImage;
        [SerializeField] private Image backgroundImage;
        [SerializeField] private Image buttonImage;
        
        private MandatoryNoticeViewController _controller;
        
        /// <summary>
        /// Each text or image is set only when the message field is non-empty and the matching
        /// serialized reference is assigned. Otherwise the prefab's own content stays. Images load
        /// asynchronously from the given name.
        /// </summary>
        public void Configure(MandatoryNoticeViewConfig config)
        {
            var message = config.message;
            _controller = config.controller;

            if (!string.IsNullOrEmpty(message.headerText)
                && (headerText != null))
            {
                headerText.text = message.headerText;
            }

            if (!string.IsNullOrEmpty(message.text)
                && (bodyText != null))
            {
                bodyText.text = message.text;
            }

            if (!string.IsNullOrEmpty(message.buttonText)
                && (buttonText != null))
            {
                buttonText.text = message.buttonText;
            }

            if (!string.IsNullOrEmpty(message.headerImage)
                && (headerImage != null))
            {
                headerImage.AsyncLoadSprite(message.headerImage);
            }

            if (!string.IsNullOrEmpty(message.backgroundImage)
                && (backgroundImage != null))
            {
                backgroundImage.AsyncLoadSprite(message.backgroundImage);
            }

            if (!string.IsNullOrEmpty(message.buttonImage)
                && (buttonImage != null))
            {
                buttonImage.AsyncLoadSprite(message.buttonImage);
            }
        }

        /// <summary>
        /// Needs Configure to have run first, since _controller is only set there.
        /// </summary>
        public void ButtonPressed()
        {
            _controller.PreformNoticeAction();
        }
    }
}
