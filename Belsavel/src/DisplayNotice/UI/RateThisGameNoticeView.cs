/*
 * Fills the rate-the-game dialog from a message and passes its action back to the controller. The
 * controller's ShowView builds a config holding itself and the message, then calls Configure.
 * Configure copies the header, body and button texts and starts async loads of the character and
 * background images. It skips any field that is empty and any UI element that is not assigned, so
 * whatever the prefab already shows stays. Rate calls the controller's RateThisGame.
 */
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.UI;


namespace Belsavel.DisplayNotice.UI
{
    /// <summary>
    /// Both fields start null. Configure reads message and controller without checking them, so
    /// both must be set.
    /// </summary>
    public class RateThisGameNoticeViewConfig
    {
        public RateThisGameNoticeViewController controller = null;
        public RateThisGameNoticeMessage message = null;
    }

	public class RateThisGameNoticeView : MonoBehaviour, Belsavel.Core.IConfigurable<RateThisGameNoticeViewConfig>
	{
        [SerializeField]
        private FontController headerText = null;
        [SerializeField]
        private FontController bodyText = null;
        [SerializeField]
        private FontController buttonText = null;
        /// <summary>
        /// Either image can be left unassigned; Configure then skips it.
        /// </summary>
        [SerializeField] Image characterImage = null;
        [SerializeField] Image backgroundImage = null;

        RateThisGameNoticeViewController _controller;

        #region IConfigurable implementation
        public void Configure(RateThisGameNoticeViewConfig config)
        {
            RateThisGameNoticeMessage message = config.message;
            _controller = config.controller;

            // Texts
            if (!string.IsNullOrEmpty(message.headerText) && headerText != null)
            {
                headerText.text = message.headerText;
            }

            if (!string.IsNullOrEmpty(message.text) && bodyText != null)
            {
                bodyText.text = message.text;
            }

            if (!string.IsNullOrEmpty(message.buttonText) && buttonText != null)
            {
                buttonText.text = message.buttonText;
            }

            // Images and Background
            if (!string.IsNullOrEmpty(message.image) && characterImage != null)
            {
                characterImage.AsyncLoadSprite(message.image);
            }

            if (!string.IsNullOrEmpty(message.backgroundImage) && backgroundImage != null)
            {
                backgroundImage.AsyncLoadSprite(message.backgroundImage);
            }
        }
        #endregion

        #region UI Actions
        public void Rate()
        {
            // Works only after Configure has stored the controller.
            _controller.RateThisGame();
        }
        #endregion

    }
}
