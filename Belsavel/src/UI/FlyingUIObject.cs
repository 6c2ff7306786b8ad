/*
 * Plays a one-shot flight of an Image between two local positions. Configure sets the positions,
 * duration, sprite, delay and callback, and hides the object by zeroing its CanvasGroup alpha.
 * When the view begins showing, a coroutine waits out the delay, reveals the object and plays the
 * tween once. On completion it runs the callback and hides the Popup on the same object. Configure
 * must run before the show begins, because the delay is read at that moment.
 */
using System;
using Belsavel.Core;

namespace Belsavel.UI
{
    /// <summary>
    /// Positions are local to the flying object's parent, matching how Configure assigns
    /// localPosition. Duration and delay are in seconds.
    /// </summary>
    public class FlyingUIObjectConfig
    {
        public UnityEngine.Vector3 startPosition;
        public UnityEngine.Vector3 targetPosition;
        public float duration;
        public float delay;
        public string imageUrl;
        public System.Action completionCallback;
    }

    [UnityEngine.RequireComponent(typeof(UnityEngine.UI.Image))]
    public class FlyingUIObject : UnityEngine.MonoBehaviour, IConfigurable<FlyingUIObjectConfig>, IViewEventSubscriber, IViewShowBeginSubscriber
    {
        private TweenController _tweenController;
        private TweenRectTranslationPoints _tweenRectTranslationPoints;
        private UnityEngine.CanvasGroup _canvasGroup;
        private UnityEngine.UI.Image _image;
        private Action _completionCallback;
        private float _delay;
               
        private void Awake()
        {
            _tweenController = gameObject.GetOrAddComponent<TweenController>();
            _tweenRectTranslationPoints = gameObject.GetOrAddComponent<TweenRectTranslationPoints>();
            _canvasGroup = gameObject.GetOrAddComponent<UnityEngine.CanvasGroup>();

            _image = gameObject.GetComponent<UnityEngine.UI.Image>();

            var showHideHelper = gameObject.GetOrAddComponent<ViewShowHideHelper>();
            showHideHelper.Subscribe(this);
        }

        private void OnDestroy()
        {
            var showHide = gameObject.GetComponent<ViewShowHideHelper>();
            showHide.Unsubscribe(this);
        }

        public void Configure(FlyingUIObjectConfig config)
        {
            transform.localPosition = config.startPosition;

            _tweenRectTranslationPoints.StartLocalPosition = config.startPosition;
            _tweenRectTranslationPoints.TargetLocalPosition = config.targetPosition;
            _tweenController.DurationInSeconds = config.duration;
            
            _image.AsyncLoadSprite(config.imageUrl);

            _delay = config.delay;
            
            _completionCallback = config.completionCallback;

            // Alpha stays zero through the whole delay, so the image is invisible until
            // PlayAfterDelay sets it to 1.
            _canvasGroup.alpha = 0;
        }

        public void OnViewShowBegin(UnityEngine.GameObject view)
        {
            StartCoroutine(PlayAfterDelay(_delay));
        }

        public System.Collections.IEnumerator PlayAfterDelay(float delay)
        {
            // With a delay of zero the coroutine still yields before revealing the object.
            yield return new UnityEngine.WaitForSeconds(delay);

            _canvasGroup.alpha = 1;

            _tweenController.PlayOneShot(() => {
                OnAnimationComplete();
            });
        }

        private void OnAnimationComplete()
        {
            if (_completionCallback != null) {
                _completionCallback();
            }

            // Requires a Popup component on this object. The callback runs before the hide starts.
            GetComponent<Popup>().Hide();
        }
    }

}
