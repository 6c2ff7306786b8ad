/*
 * Shows and hides a view through a ViewShowHideHelper, adding one if missing, and subscribes
 * itself to that helper's events. Show starts the helper and, one frame later, updates the dialog
 * underlay with false; the start of a hide updates it with true. When the hide ends, the view is
 * dismissed, removed from its parent ViewManager and destroyed. Other components can register for
 * the same helper events through SubscribeToViewEvents.
 */
using System.Collections;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
    public class Dialog : UnityEngine.MonoBehaviour, IViewEventSubscriber, IViewHideBeginSubscriber, IViewHideEndSubscriber
    {
        private ViewShowHideHelper _viewShowHideHelper;
        private ViewManager _parentViewManager;

        void IViewHideBeginSubscriber.OnViewHideBegin(GameObject view)
        {
            DialogUnderlay.UpdateUnderlay(ParentViewManager, true);
        }

        void Awake()
        {
            _viewShowHideHelper = gameObject.GetOrAddComponent<ViewShowHideHelper>();
            SubscribeToViewEvents(this);
        }

        public ViewShowHideHelper.ViewState DialogViewState()
        {
            return _viewShowHideHelper.CurrentState;
        }

        void OnDestroy()
        {
            _viewShowHideHelper.ViewDismiss();
            UnsubscribeToViewEvents(this);
        }

        public void Show()
        {
            _viewShowHideHelper.DoShowView();

            StartCoroutine(ShowInternal());
        }

        public void Hide()
        {
            _viewShowHideHelper.DoHideView();
        }

        private IEnumerator ShowInternal()
        {
            //Wait for the dialog to show beginning and update the underlay
            yield return null;
            // Passing false here and true in OnViewHideBegin is the only difference between the
            // two underlay updates.
            DialogUnderlay.UpdateUnderlay(ParentViewManager, false);
        }

        public void OnViewHideEnd(GameObject view)
        {
            _viewShowHideHelper.ViewDismiss();
            ParentViewManager.UnmanageView(view);
            Destroy(view);
        }

        public void SubscribeToViewEvents(IViewEventSubscriber subscriber)
        {
            _viewShowHideHelper.Subscribe(subscriber);
        }

        public void UnsubscribeToViewEvents(IViewEventSubscriber subscriber)
        {
            _viewShowHideHelper.Unsubscribe(subscriber);
        }

        public ViewManager ParentViewManager
        {
            get
            {
                // Resolved on first use rather than in Awake and then cached. A null result is
                // looked up again on the next access.
                if (_parentViewManager == null) {
                    _parentViewManager = ViewManager.GetParentViewManager(this.transform);
                }
                return _parentViewManager;
            }
        }
    }
}
