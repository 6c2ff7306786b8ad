/*
 * Shows a full-screen loading popup for as long as a supplied coroutine runs. Present queues
 * ShowView for immediate display. ShowView configures the image view, subscribes to the popup's
 * events, shows the popup and then runs the loading coroutine on it, hiding the popup when the
 * coroutine finishes. The optional show action fires when showing ends, and the optional hide
 * action fires after dismissal cleanup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Belsavel.Core;
using Belsavel.UI;

using System;

namespace Belsavel.Game
{
    public class LoadingFullScreenViewController : IViewEventSubscriber
        , IViewShowEndSubscriber
        , IViewDismissSubscriber
    {
        private Popup _popup;
        private Action _showCompletionAction;
        private Action _hideCompletionAction;
        private IEnumerator _completionCoroutine;

        public string _imageName;

        /// <summary>
        /// Only the coroutine is required. A null imageName makes GetImageName pick a random image
        /// from the constants.
        /// </summary>
        public LoadingFullScreenViewController (IEnumerator loadingCompleteCoroutine, Action showCompletedAction = null, Action hideCompletionAction = null, string imageName = null)
        {
            _showCompletionAction = showCompletedAction;
            _hideCompletionAction = hideCompletionAction;
            _completionCoroutine = loadingCompleteCoroutine;
            _imageName = imageName;
        }

        public static void Present (LoadingFullScreenViewController controller)
        {
            Singleton<Belsavel.UI.ViewPresentationManager>.Instance.Push (controller.ShowView, Belsavel.UI.ViewPresentation.Immediate);
        }

        private void ShowView()
        {
            ViewManagerRegistry.MainViewManager.Create<Popup>("LoadingFullScreenDialog", (Popup popup) => {
                _popup = popup;
                var view = popup.gameObject.GetComponent<LoadingFullScreenView>();
                if (view != null)
                {
                    view.Configure(this);
                }

                _popup.SubscribeToViewEvents(this);

                popup.GetOrAddComponent<AndroidBackNoOpBehavior>();

                _popup.Show();
                _popup.StartCoroutine(HideAfterCompletionCoroutine()); // Call this AFTER Show()
            });
        }

        public string GetImageName()
        {
            // If the image was explicitly set, use it
            if (!String.IsNullOrEmpty(_imageName)) return _imageName;

            // If not, use one of the loading screens at random
            var loadingScreens = Singleton<AppConstants>.Instance.LoadingScreenImages;
            if(loadingScreens != null && loadingScreens.Count > 0)
            {
                // Unity's integer Random.Range excludes its maximum, so three images give an index
                // of 0, 1 or 2.
                return loadingScreens[UnityEngine.Random.Range(0, loadingScreens.Count)];
            }
            // Reached when no name was given and the constants list no images, so the view is
            // asked to load a null name.
            return null;
        }

        private IEnumerator HideAfterCompletionCoroutine ()
        {
            // Runs the loading work on the popup's own MonoBehaviour and resumes only when it has
            // fully finished.
            yield return _popup.StartCoroutine(_completionCoroutine);
            _popup.Hide();
        }

        public void OnViewDismiss(GameObject view)
        {
            _popup.UnsubscribeToViewEvents(this);

            if (Singleton<ViewPresentationManager>.Instance != null)
            {
                Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            }

            // Runs after unsubscribing and leaving the queue, so the action may safely present
            // another view.
            if(_hideCompletionAction != null) {
                _hideCompletionAction();
            }
        }

        public void OnViewShowEnd(GameObject view)
        {
            if(_showCompletionAction != null) {
                _showCompletionAction();
            }                   
        }
    }
}
