/*
 * Hides its view when back is pressed, but only after the view has finished showing. A press
 * during the show is remembered and replayed from OnViewShowEnd. Start subscribes to both the
 * view's ViewShowHideHelper and the back button manager, so both must exist by then.
 */
using Belsavel.Core;

namespace Belsavel.UI
{
    public class AndroidBackDefaultHideBehavior : UnityEngine.MonoBehaviour, IViewEventSubscriber, IViewShowEndSubscriber
    {
        private bool _delayedClose;
        private bool _canPress;

        private void Start()
        {
            var showHideHelper = GetComponent<ViewShowHideHelper>();
            showHideHelper.Subscribe(this);

            AndroidBackButtonManager.Instance.AndroidBackButtonPressedStack += OnBackButtonPressed;
        }

        void OnBackButtonPressed()
        {
            if (_canPress) {
                GetComponent<ViewShowHideHelper>().DoHideView();
                // Clearing the flag means later presses only set _delayedClose, so the hide is
                // requested at most once.
                _canPress = false;
            }
            else {
                _delayedClose = true;
            }
        }

        public void OnViewShowEnd(UnityEngine.GameObject view)
        {
            var showHideHelper = GetComponent<ViewShowHideHelper>();
            // Only the first show end matters, so the view-event subscription is dropped here.
            showHideHelper.Unsubscribe(this);

            _canPress = true;

            if (_delayedClose) {
                OnBackButtonPressed();
            }
        }
        
        void OnDestroy()
        {
            if (AndroidBackButtonManager.Instance != null) {
                AndroidBackButtonManager.Instance.AndroidBackButtonPressedStack -= OnBackButtonPressed;
            }
        }
    }
}
