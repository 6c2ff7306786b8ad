/*
 * Holds the text and actions for a message dialog and queues the dialog on the
 * ViewPresentationManager. When ShowView runs, it pauses the canvas snapshot and creates the named
 * prefab. The creation callback configures the MessageView, adds back-button and snapshot
 * behaviors, and subscribes for dismissal, which removes the queued entry and unsubscribes.
 */
using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI {

	public class MessageViewController : IViewEventSubscriber, IViewDismissSubscriber { 

		public bool Loading { get; private set; }

		private string _headerText;
		private string _messageText;
		private string _positiveButtonText;
		private string _negativeButtonText;
		private string _prefabName;
		private Action _confirmPositive;
		private Action _confirmNegative;

		public bool showCloseButton;

		public MessageViewController(string header = null, string message = null, string prefabName = "MessageDialog", string positiveButtonText = null, string negativeButtonText = null, Action confirmPositiveCallback = null, Action confirmNegativeCallback = null, bool showCloseButton = false) {		
			_headerText = header;
			_messageText = message;
			// Null callbacks become empty actions, so the button handlers can always invoke them.
			_confirmPositive = confirmPositiveCallback ?? (() => { });
			_confirmNegative = confirmNegativeCallback ?? (() => { });
			_positiveButtonText = positiveButtonText;
			_negativeButtonText = negativeButtonText;
			_prefabName = prefabName;
			this.showCloseButton = showCloseButton;
		}

		public string HeaderText { 
			get {
				return _headerText;
			}
		}

		public string MessageText {
			get { 
				return _messageText;
			}
		}

		public string PositiveButtonText {
			get { 
				return _positiveButtonText;
			}
		}

		public string NegativeButtonText {
			get { 
				return _negativeButtonText;
			}
		}

		public static void Present(MessageViewController controller, ViewPresentation type) {
			// Loading is only true between ShowView starting and the Create callback running, so a
			// controller pushed earlier whose ShowView has not run yet is not blocked.
			if (controller.Loading) {
				return;
			}
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}

		private void ShowView() {
			Loading = true;
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();

			ViewManagerRegistry.MainViewManager.Create<Dialog>(_prefabName, (Dialog dialog) => {
				Loading = false;
				var view = dialog.GetComponent<MessageView>();
				view.Configure(this);	
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
				dialog.SubscribeToViewEvents(this);				
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view) {
			if (Singleton<ViewPresentationManager>.Instance != null) {
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			}
			// Unsubscribes through the dismissed view's ViewShowHideHelper, since this controller
			// keeps no dialog reference.
			view.GetComponent<ViewShowHideHelper>().Unsubscribe(this);
		}

		public void ConfirmNegative() {
			_confirmNegative();
		}

		public void ConfirmPositive() {
			_confirmPositive();
		}
	}
}	
