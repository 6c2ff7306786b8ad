/*
 * Shows a MandatoryNoticeMessage as a dialog. The controller is given the message, then queued
 * with the view presentation manager. When its turn comes, it pauses the main canvas behind a
 * snapshot and builds and configures the dialog. Button presses come back through
 * PreformNoticeAction, and dismissal removes the queued entry and clears the message.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.DisplayNotice
{
    public class MandatoryNoticeViewController : INoticeViewController, IViewEventSubscriber, IViewDismissSubscriber
    {
        private MandatoryNoticeMessage _notice;
        
        private Dialog _dialog;

        /// <summary>
        /// Any other message kind leaves _notice null.
        /// </summary>
        public void SetNoticeMessage(INoticeMessage inputMessage)
        {
            _notice = inputMessage as MandatoryNoticeMessage;
        }

        public void Present(ViewPresentation type)
        {
            // ShowView is queued rather than called directly; the manager decides when it runs,
            // based on the presentation type.
            Singleton<ViewPresentationManager>.Instance.Push(ShowView, type);
        }

        private void ShowView()
        {
            // The snapshot pause comes before the dialog is created. The SnapshotRemovalBehavior
            // added below ties the snapshot's removal to the dialog.
            Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
            ViewManagerRegistry.MainViewManager.Create<Dialog>("MandatoryNoticeDialog", delegate(Dialog dialog) {
                _dialog = dialog;
                _dialog.GetComponent<UI.MandatoryNoticeView>().Configure
                (
                    new UI.MandatoryNoticeViewConfig() 
                    { controller = this, message = _notice }
                );
                
                _dialog.SubscribeToViewEvents(this);
                _dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
                _dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
                _dialog.Show();
            });
        }

        /// <summary>
        /// Undoes what ShowView set up: the queued entry is removed, the message is released and
        /// view events are unsubscribed. The presentation manager is checked first, as it may
        /// already be gone.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            if (Singleton<ViewPresentationManager>.Instance != null)
            {
                Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            }
            _notice = null;
            view.GetComponent<Dialog> ().UnsubscribeToViewEvents (this);
        }

        /// <summary>
        /// An action containing "goToUrl:" opens everything after its first eight characters, which
        /// is the prefix's length. For example, "goToUrl:X" opens "X" and leaves the dialog open.
        /// Only a null or empty action hides the dialog; other actions do nothing.
        /// </summary>
        public void PreformNoticeAction()
        {
            var action = _notice.displayNotice.action;

            if (!string.IsNullOrEmpty(action))
            {
                if (action.Contains("goToUrl:"))
                {
                    Application.OpenURL(action.Substring(8));
                }
            }
            else
            {
                _dialog.Hide();
            }
        }
    }
}
