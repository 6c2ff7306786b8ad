/*
 * Manages root views under one view manager. ReplaceRoot puts this view directly above the first
 * existing root view, hides that one and shows this one, or puts it first in sibling order when
 * none exist. When hiding finishes the view is destroyed unless destroyAfterHiding is cleared,
 * which leaves it in place to be shown again.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	public class RootView : MonoBehaviour, IViewEventSubscriber, IViewHideEndSubscriber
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

		// View may be hidden then reshown among multiple root views so it does not need to be destroyed
		public bool destroyAfterHiding = true;

		void Awake()
		{
			_viewShowHideHelper = gameObject.GetOrAddComponent<ViewShowHideHelper>();

			SubscribeToViewEvents(this);
		}
		
		void OnDestroy()
		{
			// Fail-safe for destroying view without hiding the view
			_viewShowHideHelper.ViewDismiss();

			UnsubscribeToViewEvents(this);
		}

		public void ReplaceRoot()
		{
			RootView[] viewComponents = ParentViewManager.GetViewComponents<RootView>();
			bool hasViews = viewComponents.Length > 0;
			if (hasViews)
			{
				// Index 0 is the first root view the manager returns, and MoveAboveView only
				// reorders when both views share the same parent.
				RootView lastViewComponent = viewComponents[0];
				ParentViewManager.MoveAboveView(gameObject, lastViewComponent.gameObject);
				lastViewComponent.Hide();
			}
			else
			{
				ParentViewManager.MoveToBottom(gameObject);
			}
			Show();
		}

		void Show()
		{
			_viewShowHideHelper.DoShowView();
		}

		public void Hide()
		{
			_viewShowHideHelper.DoHideView();
		}

		public void MoveAboveRoot(GameObject viewToMove)
		{
			ParentViewManager.MoveAboveView(viewToMove, gameObject);
		}

		public void OnViewHideEnd(GameObject view)
		{
			// With the flag false nothing happens here: the view is neither dismissed nor
			// unparented.
			if (destroyAfterHiding)
			{
				_viewShowHideHelper.ViewDismiss();

				ParentViewManager.UnmanageView(view);
				GameObject.Destroy(view);
			}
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
