/*
 * Pins a RectTransform to another Transform's world position plus an offset on every LateUpdate.
 * It destroys its own GameObject once the target is unset or destroyed. Because the position is
 * copied directly, target and follower need to share one world space.
 */
namespace Belsavel.UI
{
    using UnityEngine;

    [RequireComponent(typeof(RectTransform))]
    public class FollowRectTransformUIObject : MonoBehaviour, IFollowUIObject
    {
        [SerializeField] private Vector3 _offset = Vector3.zero;

        private RectTransform _rectTransform;

        private RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null) {
                    _rectTransform = GetComponent<RectTransform>();
                }

                return _rectTransform;
            }
        }

        public Transform TargetTransform { private get; set; }

        public Vector3 Offset
        {
            get { return _offset; }

            set
            {
                if (value != _offset)
                {
                    _offset = value;
                    // Changing the offset moves the object at once instead of waiting for
                    // LateUpdate. Example: a target at (10, 5, 0) with offset (0, 2, 0) puts the
                    // object at (10, 7, 0).
                    UpdatePosition();
                }
            }
        }

        private void LateUpdate()
        {
            if (TargetTransform == null)
            {
                Destroy(gameObject);
                return;
            }

            UpdatePosition();
        }

        private void UpdatePosition()
        {
            if (TargetTransform != null)
            {
                RectTransform.position = TargetTransform.position + Offset;
            }
        }
    }
}
