/*
 * Shows a rate-the-game notice in a dialog and handles its one action. The caller first passes the
 * message with SetNoticeMessage. Present then queues ShowView with the presentation manager, and
 * ShowView builds the dialog, gives its view this controller and the message, and subscribes for
 * view events. RateThisGame opens the message link if there is one and hides the dialog.
 * OnViewDismiss takes ShowView off the queue, drops the message and unsubscribes.
 */
using System;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.DisplayNotice.UI;
using UnityEngine;

namespace Belsavel.DisplayNotice
{
    public class RateThisGameNoticeViewController : INoticeViewController, IViewEventSubscriber, IViewDismissSubscriber
    {
        Dialog _dialog;
        RateThisGameNoticeMessage _notice;

        public RateThisGameNoticeViewController()
        {
        }

        public void SetNoticeMessage(INoticeMessage inputMessage)
        {
            // The as cast yields null when the message is of another type.
            _notice = inputMessage as RateThisGameNoticeMessage;
        }


        public void Present(ViewPresentation type)
        {
            // Casting to Action here and in OnViewDismiss gives the same method both times.
            Singleton<ViewPresentationManager>.Instance.Push((Action)ShowView, type);
        }

        void ShowView()
        {
            Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
            ViewManagerRegistry.MainViewManager.Create<Dialog>("RateThisGameDialog", delegate (Dialog dialog)
            {
                _dialog = dialog;
                _dialog.gameObject.GetComponent<RateThisGameNoticeView>()
                    .Configure(new RateThisGameNoticeViewConfig { controller = this, message = _notice });

                _dialog.SubscribeToViewEvents(this);
                _dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                _dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
                _dialog.Show();
            }
            );
        }

        public void RateThisGame()
        {
            if (!string.IsNullOrEmpty(_notice.url))
            {
                Application.OpenURL(_notice.url);
            }
            // The dialog is hidden whether or not a link was opened.
            _dialog.Hide();
        }

        #region IViewDismissSubscriber implementation

        public void OnViewDismiss(GameObject view)
        {
            if (Singleton<ViewPresentationManager>.Instance != null)
            {
                Singleton<ViewPresentationManager>.Instance.Remove((Action)ShowView);
            }

            // Because the message is cleared here, SetNoticeMessage must run again before the next
            // presentation.
            _notice = null;

            view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);

        }

        #endregion

    }
}
