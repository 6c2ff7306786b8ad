/*
 * Creates a Popup from a prefab, configures its FlyingUIObject and shows it. Positions are either
 * fixed or taken from two Transforms at the moment the popup is created. Transform-based positions
 * are converted into the local space of the flying object's parent, matching the local positions
 * FlyingUIObject animates. The controller subscribes to the popup's view events only so that, on
 * dismiss, it can unsubscribe and drop its callback reference.
 */
using System;
using Belsavel.Core;

namespace Belsavel.UI
{
    public class FlyingUIObjectViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private FlyingUIObject _flyingObject;
        private string _prefabName;
        private string _imageUrl;
        private UnityEngine.Vector3 _startPosition;
        private UnityEngine.Vector3 _targetPosition;
        private UnityEngine.Transform _startTransform;
        private UnityEngine.Transform _targetTransform;
        private float _duration;
        private float _delay;
        private Action _completionCallback;
        
        public FlyingUIObjectViewController(string prefabName, string imageUrl, UnityEngine.Vector3 startPosition, UnityEngine.Vector3 targetPosition, float duration, Action completionCallback, float delay = 0)
        {
            _prefabName = prefabName;
            _imageUrl = imageUrl;
            _startPosition = startPosition;
            _targetPosition = targetPosition;
            _duration = duration;
            _delay = delay;
            _completionCallback = completionCallback;
        }

        /// <summary>
        /// The position fields stay zero until ShowView reads the transforms. A null transform
        /// leaves its position at zero.
        /// </summary>
        public FlyingUIObjectViewController(string prefabName, string imageUrl, UnityEngine.Transform startTransform, UnityEngine.Transform targetTransform, float duration, Action completionCallback, float delay = 0)
        {
            _prefabName = prefabName;
            _imageUrl = imageUrl;
            _startTransform = startTransform;
            _targetTransform = targetTransform;
            _duration = duration;
            _delay = delay;
            _completionCallback = completionCallback;
        }
        
        public static void Present(FlyingUIObjectViewController controller)
        {
            controller.ShowView();
        }
        
        public void ShowView()
        {
            ViewManagerRegistry.MainViewManager.Create<Popup>(_prefabName, (popup) => {
                _flyingObject = popup.GetRequiredComponent<FlyingUIObject>();
                UnityEngine.Transform parentSpace = _flyingObject.transform.parent;
                
                // Example: for an unrotated, unscaled parent at world (100, 0, 0) and a start
                // transform at (150, 20, 0), InverseTransformPoint gives (50, 20, 0). With no
                // parent, the world position is used unchanged.
                if (_startTransform != null) {
                    _startPosition = parentSpace != null ? parentSpace.InverseTransformPoint(_startTransform.position) : _startTransform.position;
                }
                
                if (_targetTransform != null) {
                    _targetPosition = parentSpace != null ? parentSpace.InverseTransformPoint(_targetTransform.position) : _targetTransform.position;
                }
                
                _flyingObject.Configure(new FlyingUIObjectConfig() {
                    startPosition = _startPosition,
                    targetPosition = _targetPosition,
                    duration = _duration,
                    delay = _delay,
                    imageUrl = _imageUrl,
                    completionCallback = _completionCallback,
                });

                // Subscribing before Show means the popup's dismiss event reaches OnViewDismiss.
                popup.SubscribeToViewEvents(this);
                popup.Show();
            });
        }

        public void OnViewDismiss(UnityEngine.GameObject view)
        {
            _flyingObject.GetComponent<Popup>().UnsubscribeToViewEvents(this);
            // The FlyingUIObject keeps the callback it was configured with; this clears only the
            // controller's own reference.
            _completionCallback = null;
        }
    }
}
