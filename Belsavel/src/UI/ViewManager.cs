using Belsavel.UI;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	public partial class ViewManager : MonoBehaviour
	{
		/// <summary>
		/// Returns null after the warning, so callers dereferencing the result fail when no manager
		/// is above the object.
		/// </summary>
		public static ViewManager GetParentViewManager(Transform childTransform)
		{
			ViewManager parentManager = childTransform.GetComponentInParent<ViewManager>();
			if(parentManager == null)
			{
				Debug.LogWarning("No View Manager attached to parent.");
			}
			return parentManager;
		}

		public void ManageView(GameObject viewInstance)
		{
			ManageView(viewInstance, viewInstance.name);
		}

		/// <summary>
		/// Views start inactive and must be attached before they show.
		/// </summary>
		public void ManageView(GameObject viewInstance, string instanceName)
		{
			viewInstance.name = instanceName;
			viewInstance.SetActive(false);

			// We are setting the parent to be sure if the View Managers transform has been reassigned or child order
			// has somehow changed the view will be at the bottom of this view manager's children. Shouldn't hurt anything
			// in the expected case of the view already being at the bottom.
			if (viewInstance.transform.parent != transform)
			{
				viewInstance.transform.SetParent(transform, false);
			}
			else
			{
				// Moving to last sibling puts the new view on top of the drawing order.
				viewInstance.transform.SetAsLastSibling();
			}
		}

		public void AttachView(string instanceName)
		{
			GameObject viewObjectInstance = GetChildInstance(instanceName);

			AttachView(viewObjectInstance);
		}

		public void AttachView(GameObject viewObjectInstance)
		{
			if(viewObjectInstance != null)
			{
				// Removing a pending deactivation keeps a quick re-show from being switched off by
				// an earlier detach.
				DelayedDeactivate delayedDeactivate = viewObjectInstance.GetComponent<DelayedDeactivate>();
				if(delayedDeactivate)
				{
					delayedDeactivate.Remove();
				}
				viewObjectInstance.SetActive(true);
			}
		}

		public void DetachView(string instanceName)
		{
			GameObject viewObjectInstance = GetChildInstance(instanceName);
			
			DetachView(viewObjectInstance);
		}

		public void DetachView(GameObject viewObjectInstance)
		{
			if(viewObjectInstance != null)
			{
				// Deactivation is deferred to the added component, so the view stays active for
				// now and AttachView can cancel it.
				viewObjectInstance.AddComponent<DelayedDeactivate>();
			}
		}

		public void UnmanageView(string instanceName)
		{
			GameObject viewObjectInstance = GetChildInstance(instanceName);

			UnmanageView(viewObjectInstance);
		}

		public void UnmanageView(GameObject viewObjectInstance)
		{
			if(viewObjectInstance != null)
			{
				// Unparenting removes the view from the child searches that look up views by name.
				viewObjectInstance.transform.SetParent(null, false);
			}
		}

		/// <summary>
		/// The name lookup returns the first child with that name, so duplicate names resolve to
		/// the lowest one.
		/// </summary>
		public void MoveAboveView(string viewToMoveInstanceName, GameObject referenceView)
		{
			GameObject viewObjectInstance = GetChildInstance(viewToMoveInstanceName);
			MoveAboveView(viewObjectInstance, referenceView);
		}

		public void MoveBelowView(string viewToMoveInstanceName, GameObject referenceView)
		{
			GameObject viewObjectInstance = GetChildInstance(viewToMoveInstanceName);
			MoveBelowView(viewObjectInstance, referenceView);
		}

		public void MoveToBottom(string viewToMoveInstanceName)
		{
			GameObject viewObjectInstance = GetChildInstance(viewToMoveInstanceName);
			MoveToBottom(viewObjectInstance);
		}

		public void MoveToTop(string viewToMoveInstanceName)
		{
			GameObject viewObjectInstance = GetChildInstance(viewToMoveInstanceName);
			MoveToTop(viewObjectInstance);
		}
		
		public void MoveAboveView(GameObject viewToMove, GameObject referenceView)
		{		
			if(viewToMove != null && referenceView != null)
			{
				if(viewToMove.transform.parent == referenceView.transform.parent)
				{
					// Store the view to move to the bottom
					viewToMove.transform.SetAsLastSibling();

					// Cache the current sibling index of the reference view
					int referenceViewSiblingIndex = referenceView.transform.GetSiblingIndex();
					
					// Set the view to sibling index for the reference view to bring the move view above it
					viewToMove.transform.SetSiblingIndex(referenceViewSiblingIndex + 1);
				}
			}
		}
		
		public void MoveBelowView(GameObject viewToMove, GameObject referenceView)
		{		
			if(viewToMove != null && referenceView != null)
			{
				// Views under different parents are left where they are without any message.
				if(viewToMove.transform.parent == referenceView.transform.parent)
				{
					// Store the view to move to the bottom
					viewToMove.transform.SetAsLastSibling();

					// Cache the current sibling index of the reference view
					int referenceViewSiblingIndex = referenceView.transform.GetSiblingIndex();
					
					// Set the view to sibling index for the reference view to bring the move view below it
					viewToMove.transform.SetSiblingIndex(referenceViewSiblingIndex);
				}
			}
		}
		
		public void MoveToBottom(GameObject viewToMove)
		{
			viewToMove.transform.SetAsFirstSibling();
		}
		
		public void MoveToTop(GameObject viewToMove)
		{
			viewToMove.transform.SetAsLastSibling();
		}
		
		public T[] GetViewComponents<T>() where T : Component
		{
			return GetViewComponentsList<T>().ToArray();
		}

		public GameObject[] GetAttachedViews()
		{
			List<GameObject> attachedViews = new List<GameObject>();
			
			foreach (Transform childTransform in transform)
			{
				// activeInHierarchy also excludes views whose manager itself is inactive.
				if (childTransform.gameObject.activeInHierarchy)
				{
					attachedViews.Add(childTransform.gameObject);
				}
			}

			return attachedViews.ToArray();
		}

		public bool IsViewAttached(GameObject viewObjectInstance)
		{
			// activeSelf ignores whether a parent is inactive, unlike GetAttachedViews.
			return viewObjectInstance.activeSelf;
		}

		/// <summary>
		/// The last child draws on top, so that is the top view; an empty manager has none.
		/// </summary>
		public bool IsTopView(GameObject view)
		{
			int childCount = transform.childCount;
			if(childCount == 0)
			{
				return false;
			}
			return transform.GetChild(childCount - 1) == view.transform;
		}

		public bool IsBottomView(GameObject view)
		{
			int childCount = transform.childCount;
			if(childCount == 0)
			{
				return false;
			}
			return transform.GetChild(0) == view.transform;
		}

		void Awake()
		{
			ViewManagerRegistry.Register(this);
		}

		void OnDestroy()
		{
			ViewManagerRegistry.Unregister(this);
		}

		/// <summary>
		/// Only direct children are searched, and the first match by name wins.
		/// </summary>
		public GameObject GetChildInstance(string instanceName)
		{
			foreach (Transform childTransform in transform)
			{
				if (childTransform.gameObject.name == instanceName)
				{
					return childTransform.gameObject;
				}
			}
			return null;
		}
	}
}
