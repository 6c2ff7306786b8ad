/*
 * Wraps a popup's show and hide around a ViewShowHideHelper. Once hiding finishes, the popup is
 * dismissed, removed from its parent view manager and destroyed, so Hide is the route to disposal.
 * The parent manager is looked up lazily and cached.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	public class Popup : MonoBehaviour, IViewEventSubscriber, IViewHideEndSubscriber
	{
		ViewShowHideHelper _viewShowHideHelper;
		ViewManager _parentViewManager;

		ViewManager ParentViewManager
		{
			get
			{
				if (_parentViewManager == null)
				{
					_parentViewManager = ViewManager.GetParentViewManager(transform);
				}

				return _parentViewManager;
			}
		}

		void Awake()
		{
			_viewShowHideHelper = gameObject.GetOrAddComponent<ViewShowHideHelper>();

			SubscribeToViewEvents(this);
		}

		void OnDestroy()
		{
			// Fail-safe for destroying popup without hiding the view
			_viewShowHideHelper.ViewDismiss();

			UnsubscribeToViewEvents(this);
		}

		public void Show()
		{
			_viewShowHideHelper.DoShowView();
		}

		public void Hide()
		{
			_viewShowHideHelper.DoHideView();
		}

		public void OnViewHideEnd(GameObject view)
		{
			_viewShowHideHelper.ViewDismiss();

			// Unparenting before Destroy takes the view out of the manager's children at once,
			// since Destroy completes only at the end of the frame.
			ParentViewManager.UnmanageView(view);
			GameObject.Destroy(view);
		}

		public void SubscribeToViewEvents(IViewEventSubscriber subscriber)
		{
			_viewShowHideHelper.Subscribe(subscriber);
		}

		public void UnsubscribeToViewEvents(IViewEventSubscriber subscriber)
		{
			_viewShowHideHelper.Unsubscribe(subscriber);
		}
	}
}
