using System;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// A guide bubble for a tutorial step: a dialog prefab placed at a position, showing the body
	/// text and the guide character's image. It records when the view has shown and when it has been
	/// dismissed, which the guided-dialog action reads to decide when its step may go on.
	/// </summary>
	public class TutorialGuideDialogViewController : IViewEventSubscriber, IViewShowEndSubscriber, IViewDismissSubscriber
	{
		private readonly string _body;
		private readonly string _characterImage;
		private readonly Vector3 _position;

		private Dialog _dialog;
		private bool _dismissRequested;

		/// <summary>
		/// Raised once the show animation has ended.
		/// </summary>
		public event Action ViewDidShow = delegate { };

		public TutorialGuideDialogViewController(string body, string characterImage, Vector3 position, Anchor anchor, Direction direction)
		{
			_body = body;
			_characterImage = characterImage;
			_position = position;
			Anchor = anchor;
			Direction = direction;
		}

		public Anchor Anchor { get; private set; }
		public Direction Direction { get; private set; }

		public bool IsViewShown { get; private set; }
		public bool IsViewDismissed { get; private set; }

		public static void Present(TutorialGuideDialogViewController controller, string prefabName)
		{
			controller.IsViewShown = false;
			controller.IsViewDismissed = false;
			controller._dismissRequested = false;
			ViewManagerRegistry.MainViewManager.Create<Dialog>(prefabName, controller.OnDialogCreated);
		}

		private void OnDialogCreated(Dialog dialog)
		{
			if (dialog == null)
			{
				return;
			}

			// A dismiss that came while the prefab was loading closes the dialog at once.
			if (_dismissRequested)
			{
				_dialog = dialog;
				_dialog.SubscribeToViewEvents(this);
				_dialog.Hide();
				return;
			}

			_dialog = dialog;
			// Tutorial guides are modal: the back key does not close them.
			_dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();

			_dialog.transform.localPosition = _position;

			var text = _dialog.GetComponentInChildren<Text>();
			if (text != null && _body != null)
			{
				text.text = _body;
			}

			var image = _dialog.GetComponentInChildren<Image>();
			if (image != null && !string.IsNullOrEmpty(_characterImage))
			{
				image.AsyncLoadSprite(_characterImage);
			}

			_dialog.SubscribeToViewEvents(this);
			_dialog.Show();
		}

		public void Dismiss()
		{
			if (_dialog == null)
			{
				_dismissRequested = true;
				return;
			}

			_dialog.Hide();
		}

		public void OnViewShowEnd(GameObject view)
		{
			IsViewShown = true;
			ViewDidShow();
		}

		public void OnViewDismiss(GameObject view)
		{
			IsViewDismissed = true;
			view.GetComponent<ViewShowHideHelper>().Unsubscribe(this);
			_dialog = null;
		}
	}
}
