/*
 * Resumes the paused canvas snapshot when the last dialog carrying this behavior under the same
 * view manager goes away, checked on both dismiss and destroy.
 */
using Belsavel.Core;
using UnityEngine;
using Belsavel.UI;

public class SnapshotRemovalBehavior : MonoBehaviour, IViewEventSubscriber, IViewDismissSubscriber {

	private ViewShowHideHelper _viewShowHideHelper;
	private ViewManager _parentViewManager;

	private void Awake() {		
		_viewShowHideHelper = this.GetOrAddComponent<ViewShowHideHelper>();
		_viewShowHideHelper.Subscribe(this);
	}

	private void Start() {
		// Found in Start, so a component destroyed before Start runs does nothing on removal.
		_parentViewManager = ViewManager.GetParentViewManager(transform);
	}

	public void OnViewDismiss(GameObject view) {
		AttemptSnapshotRemoval();
	}

	private void AttemptSnapshotRemoval() {
		if (_parentViewManager == null) {
			return;
		}

		SnapshotRemovalBehavior[] views = _parentViewManager.GetViewComponents<SnapshotRemovalBehavior>();
		// Resumes only when no other SnapshotRemovalBehavior remains, so stacked dialogs keep the
		// snapshot until the last one closes.
		if (views == null || views.Length == 0 || (views.Length == 1 && views[0] == this)) { 
			if(Snapshotter.MainCanvasSnapshotter == null) {
				return;
			}
			Snapshotter.MainCanvasSnapshotter.ResumeAndHide();
		}
	}	

	private void OnDestroy() {
		AttemptSnapshotRemoval();

		if(_viewShowHideHelper != null) {
			_viewShowHideHelper.Unsubscribe(this);
		}
	}
}
