/*
 * Follows the same lifecycle as a popup, except that once hiding finishes the view is dismissed
 * and handed back to its parent view manager for reuse instead of being destroyed. The helper is
 * fetched or added in Awake, and the view subscribes itself to its events.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{	
	public class ReusableView : MonoBehaviour, IViewEventSubscriber, IViewHideEndSubscriber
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
			// Fail-safe for destroying ReusableView without hiding the view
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

			// The view's own name is the key under which it is stored.
			ParentViewManager.StoreForReuse(view, view.name);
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
