using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Shows a text (such as "+5") at a position in UI space as a popup that plays its tween once
	/// and then hides itself; the completion callback runs when the popup is dismissed.
	/// </summary>
	public class UISpaceFloatingTextViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		string _prefabName;
		Vector3 _position;
		string _text;
		Action _completionCallback;
		Popup _popup;

		public UISpaceFloatingTextViewController(string prefabName, Vector3 position, string text, Action completionCallback)
		{
			_prefabName = prefabName;
			_position = position;
			_text = text;
			_completionCallback = completionCallback;
		}

		public static void Present(UISpaceFloatingTextViewController controller)
		{
			controller.ShowView();
		}

		void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Popup>(_prefabName, (Popup popup) =>
			{
				_popup = popup;
				_popup.transform.position = _position;

				FontController text = _popup.GetComponent<FontController>();
				if (text != null)
				{
					text.text = _text;
				}

				_popup.SubscribeToViewEvents(this);
				_popup.Show();
				_popup.gameObject.GetOrAddComponent<TweenController>().PlayOneShot(_popup.Hide);
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			_popup.UnsubscribeToViewEvents(this);
			_popup = null;

			if (_completionCallback != null)
			{
				_completionCallback();
			}
		}
	}
}
