/*
 * Displays one inbox row: Configure stores the controller, starts the profile image download,
 * formats the message with the sender name, and shows only the button matching the row kind. Taps
 * forward to the controller, so Configure must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class InboxRowView : MonoBehaviour, IConfigurable<InboxRowController>
	{
		[SerializeField]
		private Image _image;
		[SerializeField]
		private FontController _text;
		[SerializeField]
		private Button _acceptAndSendButton;
		[SerializeField]
		private Button _acceptRequestButton;

		private InboxRowController _controller;

		public InboxRowView()
		{
		}
		
		public void Configure(InboxRowController controller)
		{
			_controller = controller;
			// The download runs as a coroutine on this component, so Unity stops it if this object
			// is destroyed or deactivated.
			StartCoroutine(FacebookHelper.Instance.DownloadProfileImageForFbuid(_controller.fbuid, FacebookImageSizeConstants.kFacebookImageSizeLarge, _image));
			
			if (_controller.isRequest) {
				// The localized string is a format string with the sender name as argument {0}.
				_text.text = String.Format(AppStrings.Instance.StringForKey("INBOX:FRIEND_NEEDS_HELP"), _controller.senderName);
				_acceptRequestButton.gameObject.SetActive(true);
				_acceptAndSendButton.gameObject.SetActive(false);
			} else {
				_text.text = String.Format(AppStrings.Instance.StringForKey("INBOX:FRIEND_SENT_YOU_LIFE"), _controller.senderName);
				_acceptRequestButton.gameObject.SetActive(false);
				_acceptAndSendButton.gameObject.SetActive(true);
			}
		}
		
		public void OnAcceptAndSendButtonTapped()
		{
			_controller.AcceptAndSend();
		}
		
		public void OnAcceptRequestButtonTapped()
		{
			_controller.AcceptRequest();
		}
	}
}
