/*
 * Keeps one shared underlay object directly beneath the topmost visible dialog of a view manager,
 * showing it when enough dialogs are open and hiding it otherwise. The static entry point finds
 * the underlay among the manager's children, or creates it once asynchronously. The instance then
 * drops dialogs that are hiding, hidden or dismissed, and reorders and shows or hides itself.
 */
using System.Collections.Generic;
using UnityEngine;

using Belsavel.Core;

namespace Belsavel.UI
{
	public class DialogUnderlay : MonoBehaviour
	{
		const string _underlayName = "Dialog Underlay";

		[SerializeField]
		bool _shouldUnderlayBottomDialog;
		/// <summary>
		/// Minimum number of visible dialogs before the underlay appears: 1 when the bottom dialog
		/// should be underlaid, 2 otherwise, so with 2 a lone dialog leaves it hidden.
		/// </summary>
		int _dialogUnderlayCount;
		static readonly HashSet<ViewManager> _pendingCreations = new HashSet<ViewManager>();

		public static void UpdateUnderlay(ViewManager parentViewManager, bool isRemovingDialog)
		{
			// Inactive children are searched too, so a hidden underlay is reused rather than
			// created again.
			DialogUnderlay underlay = parentViewManager.GetComponentsInChildren<DialogUnderlay>(true).GetFirst();

			if (underlay == null)
			{
				// A creation already in progress positions the underlay from the state current
				// when it completes, so no second one is started.
				if (!_pendingCreations.Add(parentViewManager))
				{
					return;
				}
				parentViewManager.Create(_underlayName, (GameObject underlayObj) =>
				{
					// Clearing the pending entry lets later calls for this manager proceed
					// normally.
					_pendingCreations.Remove(parentViewManager);
					underlay = underlayObj.GetComponent<DialogUnderlay>();
					underlay.UpdateUnderlay(parentViewManager);
				});
			}
			else
			{
				underlay.UpdateUnderlay(parentViewManager);
			}
		}

		void Awake()
		{
			if (_shouldUnderlayBottomDialog)
			{
				_dialogUnderlayCount = 1;
			}
			else
			{
				_dialogUnderlayCount = 2;
			}
		}

		void UpdateUnderlay(ViewManager parentViewManager)
		{
			List<Dialog> dialogs = parentViewManager.GetViewComponentsList<Dialog>();
			// Walks backwards so RemoveAt does not shift entries not yet checked.
			for (int i = dialogs.Count - 1; i >= 0; i--)
			{
				if (dialogs[i].DialogViewState() == ViewShowHideHelper.ViewState.ViewStateHiding
					|| dialogs[i].DialogViewState() == ViewShowHideHelper.ViewState.ViewStateHidden
					|| dialogs[i].DialogViewState() == ViewShowHideHelper.ViewState.ViewStateDismissed)
				{
					dialogs.RemoveAt(i);
				}
			}
			Dialog newTopDialog = null;
			if (dialogs.Count >= _dialogUnderlayCount)
			{
				// The last remaining entry is taken as the top dialog.
				newTopDialog = dialogs[dialogs.Count - 1];
			}
			UpdateInHierarchy(newTopDialog);
		}

		void UpdateInHierarchy(Dialog newTopDialog)
		{
			ViewShowHideHelper viewShowHideHelper = GetComponent<ViewShowHideHelper>();

			if (newTopDialog != null)
			{
				ViewManagerRegistry.MainViewManager.MoveBelowView(gameObject, newTopDialog.gameObject);
				
				if (viewShowHideHelper != null)
				{
					viewShowHideHelper.DoShowView();
				}
				else
				{
					ViewManagerRegistry.MainViewManager.AttachView(gameObject);
				}
			}
			else if (viewShowHideHelper != null)
			{
				viewShowHideHelper.DoHideView();
			}
			else
			{
				ViewManagerRegistry.MainViewManager.DetachView(gameObject);
			}
		}

	}
}
