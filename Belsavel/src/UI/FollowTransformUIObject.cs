/*
 * Keeps a UI object over a scene Transform. Each LateUpdate projects the target's world position
 * to the screen through Camera.main, maps that point back onto the parent Canvas plane through the
 * canvas's worldCamera, and adds the offset. The object destroys itself when the target, the
 * canvas or the canvas RectTransform is missing.
 */
using UnityEngine;

namespace Belsavel.UI
{
    public class FollowTransformUIObject : MonoBehaviour, IFollowUIObject
    {
        [SerializeField] private Vector3 _offset;

        private Canvas _uiCanvas;
        private RectTransform _canvasRect;

        private void Start()
        {
            _uiCanvas = GetComponentInParent<Canvas>();
            if (_uiCanvas != null)
            {
                _canvasRect = _uiCanvas.transform as RectTransform;
            }
        }

        public Transform TargetTransform { private get; set; }

        public Vector3 Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        private void LateUpdate()
        {
            //If we don't have a canvas, try to find one
            if (_uiCanvas == null)
            {
                _uiCanvas = GetComponentInParent<Canvas>();
                if (_uiCanvas != null)
                {
                    _canvasRect = _uiCanvas.transform as RectTransform;
                }
            }

            // The canvas retry above runs in the same frame, so an object with no Canvas ancestor
            // at its first LateUpdate is destroyed at once.
            if (TargetTransform == null || _uiCanvas == null || _canvasRect == null)
            {
                Destroy(gameObject);
                return;
            }

            //Convert the target transform to UI canvas space
            Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, TargetTransform.position);
            Vector3 newUiCanvasPos;

            // When the screen point does not land on the canvas plane, the position is left
            // unchanged for this frame.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_canvasRect, screenPosition, _uiCanvas.worldCamera, out newUiCanvasPos))
            {
                transform.position = newUiCanvasPos + _offset;
            }
        }
    }
}
