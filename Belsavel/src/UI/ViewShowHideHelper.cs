using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Runs a view's show, hide and dismiss, and tells its subscribers through the sub-interfaces
	/// of IViewEventSubscriber that each one implements. Showing attaches the view to its
	/// ViewManager and hiding detaches it. An IViewShowHideDelegate on the view animates both;
	/// without one each completes a frame later (at once while the view is inactive), so that
	/// the Start of the view's other components has run first.
	/// </summary>
	public class ViewShowHideHelper : MonoBehaviour
	{
		public enum ViewState
		{
			ViewStateCreated,
			ViewStateShowing,
			ViewStateShown,
			ViewStateHiding,
			ViewStateHidden,
			ViewStateDismissed
		}

		List<IViewEventSubscriber> _subscribers = new List<IViewEventSubscriber>();
		IViewShowHideDelegate _linkedDelegate;

		public ViewState CurrentState { get; private set; }

		public void Subscribe(IViewEventSubscriber subscriber)
		{
			if (!_subscribers.Contains(subscriber))
			{
				_subscribers.Add(subscriber);
			}
		}

		public void Unsubscribe(IViewEventSubscriber subscriber)
		{
			_subscribers.Remove(subscriber);
		}

		/// <summary>
		/// Does nothing while the view is showing or shown.
		/// </summary>
		public void DoShowView()
		{
			if (CurrentState == ViewState.ViewStateShowing || CurrentState == ViewState.ViewStateShown)
			{
				return;
			}

			CurrentState = ViewState.ViewStateShowing;

			ViewManager parentViewManager = ParentViewManager;
			if (parentViewManager != null)
			{
				parentViewManager.AttachView(gameObject);
			}
			else
			{
				gameObject.SetActive(true);
			}

			Notify<IViewShowBeginSubscriber>(subscriber => subscriber.OnViewShowBegin(gameObject));

			// A subscriber may have hidden the view already.
			if (CurrentState != ViewState.ViewStateShowing)
			{
				return;
			}

			IViewShowHideDelegate showHideDelegate = ShowHideDelegate;
			if (showHideDelegate != null)
			{
				showHideDelegate.BeginViewDelegateShow();
			}
			else if (gameObject.activeInHierarchy)
			{
				StartCoroutine(CompleteNextFrame(ViewState.ViewStateShowing));
			}
			else
			{
				CompleteShow();
			}
		}

		/// <summary>
		/// Does nothing while the view is hiding, hidden or dismissed. A view that was never shown is
		/// hidden too, so its hide end still runs.
		/// </summary>
		public void DoHideView()
		{
			if (CurrentState == ViewState.ViewStateHiding
				|| CurrentState == ViewState.ViewStateHidden
				|| CurrentState == ViewState.ViewStateDismissed)
			{
				return;
			}

			CurrentState = ViewState.ViewStateHiding;

			Notify<IViewHideBeginSubscriber>(subscriber => subscriber.OnViewHideBegin(gameObject));

			if (CurrentState != ViewState.ViewStateHiding)
			{
				return;
			}

			IViewShowHideDelegate showHideDelegate = ShowHideDelegate;
			if (showHideDelegate != null && gameObject.activeInHierarchy)
			{
				showHideDelegate.BeginViewDelegateHide();
			}
			else if (gameObject.activeInHierarchy)
			{
				StartCoroutine(CompleteNextFrame(ViewState.ViewStateHiding));
			}
			else
			{
				CompleteHide();
			}
		}

		/// <summary>
		/// Tells the dismiss subscribers once; later calls (such as the fail-safe in a view's
		/// OnDestroy) do nothing.
		/// </summary>
		public void ViewDismiss()
		{
			if (CurrentState == ViewState.ViewStateDismissed)
			{
				return;
			}

			CurrentState = ViewState.ViewStateDismissed;

			Notify<IViewDismissSubscriber>(subscriber => subscriber.OnViewDismiss(gameObject));
		}

		void CompleteShow()
		{
			if (CurrentState != ViewState.ViewStateShowing)
			{
				return;
			}

			CurrentState = ViewState.ViewStateShown;

			Notify<IViewShowEndSubscriber>(subscriber => subscriber.OnViewShowEnd(gameObject));
		}

		void CompleteHide()
		{
			if (CurrentState != ViewState.ViewStateHiding)
			{
				return;
			}

			CurrentState = ViewState.ViewStateHidden;

			ViewManager parentViewManager = ParentViewManager;
			if (parentViewManager != null)
			{
				parentViewManager.DetachView(gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}

			Notify<IViewHideEndSubscriber>(subscriber => subscriber.OnViewHideEnd(gameObject));
		}

		IEnumerator CompleteNextFrame(ViewState startedState)
		{
			yield return null;

			if (startedState == ViewState.ViewStateShowing)
			{
				CompleteShow();
			}
			else
			{
				CompleteHide();
			}
		}

		void OnDelegateShowComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CompleteShow();
		}

		void OnDelegateHideComplete(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CompleteHide();
		}

		/// <summary>
		/// Looked up at each show and hide, as a delegate may be removed (DialogHideWithoutAnimation);
		/// the completion callbacks are added once per delegate.
		/// </summary>
		IViewShowHideDelegate ShowHideDelegate
		{
			get
			{
				IViewShowHideDelegate showHideDelegate = GetComponent<IViewShowHideDelegate>();
				if ((showHideDelegate as Object) == null)
				{
					return null;
				}

				if (showHideDelegate != _linkedDelegate)
				{
					_linkedDelegate = showHideDelegate;
					showHideDelegate.OnViewDelegateShowComplete = OnDelegateShowComplete;
					showHideDelegate.OnViewDelegateHideComplete = OnDelegateHideComplete;
				}

				return showHideDelegate;
			}
		}

		/// <summary>
		/// Views are direct children of their manager; the search starts at the parent, which stays
		/// active while the view itself may not be.
		/// </summary>
		ViewManager ParentViewManager
		{
			get
			{
				Transform parent = transform.parent;
				return parent != null ? parent.GetComponentInParent<ViewManager>() : null;
			}
		}

		/// <summary>
		/// Subscribers may subscribe or unsubscribe while being told, so a copy is walked and a
		/// subscriber removed meanwhile is skipped.
		/// </summary>
		void Notify<T>(System.Action<T> notify) where T : class, IViewEventSubscriber
		{
			List<IViewEventSubscriber> subscribers = new List<IViewEventSubscriber>(_subscribers);

			foreach (IViewEventSubscriber subscriber in subscribers)
			{
				T typedSubscriber = subscriber as T;
				if (typedSubscriber != null && _subscribers.Contains(subscriber))
				{
					notify(typedSubscriber);
				}
			}
		}
	}
}
