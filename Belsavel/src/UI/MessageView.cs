/*
 * Fills a message dialog from its controller and forwards the dialog's buttons to the controller's
 * positive and negative actions.
 */
using UnityEngine;
using Belsavel.Core;
using UnityEngine.UI;

namespace Belsavel.UI {
	
	public class MessageView : MonoBehaviour, IConfigurable<MessageViewController> {
	
		private MessageViewController _controller;

		[SerializeField]
		private FontController _headerText;
		[SerializeField]
		private FontController _messageText;
		[SerializeField]
		private FontController _positiveButtonText;
		[SerializeField]
		private FontController _negativeButtonText;
		[SerializeField]
		private Button _closeButton;

		public void Configure(MessageViewController inputController) {
			_controller = inputController;

			// Each label is overwritten only when it is assigned in the prefab and the
			// controller's text is non-empty, so a null or empty value keeps the prefab's own
			// text.
			if (_headerText != null && !string.IsNullOrEmpty(_controller.HeaderText)) {
				_headerText.text = _controller.HeaderText;
			}
			if (_messageText != null && !string.IsNullOrEmpty(_controller.MessageText)) {
				_messageText.text = _controller.MessageText;
			}
			if (_positiveButtonText != null && !string.IsNullOrEmpty(_controller.PositiveButtonText)) {
				_positiveButtonText.text = _controller.PositiveButtonText;
			}
			if (_negativeButtonText != null && !string.IsNullOrEmpty(_controller.NegativeButtonText)) {
				_negativeButtonText.text = _controller.NegativeButtonText;
			}
			// Unlike the labels, the close button's visibility is always set when the button
			// exists; it stays hidden unless showCloseButton is true.
			if (_closeButton != null) {
				_closeButton.gameObject.SetActive(inputController.showCloseButton);
			}
		}

		public void ConfirmNegativeButtonPressed() {
			_controller.ConfirmNegative();
		}

		public void ConfirmPositiveButtonPressed() {
			_controller.ConfirmPositive();
		}
	}
}
