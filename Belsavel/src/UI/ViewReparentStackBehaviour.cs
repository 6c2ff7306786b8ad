/*
 * Lets a view be lifted out of its parent to the top of its ViewManager while still following the
 * parent's motion. PushParentData records the current parent, sibling index and anchored position
 * on a list used as a stack, newest at index 0, and plans a move to the ViewManager's last child
 * slot. RemoveParentData(0) plans the move back to the newest recorded parent. Neither call moves
 * the view; RefreshInHierarchy applies the planned move. While the stack is not empty, Update
 * shifts the view by how far the newest recorded parent has moved.
 */
using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.UI
{
    public class ViewReparentStackBehaviour : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Holds the pending move until RefreshInHierarchy applies and clears it; null means
        /// nothing is pending.
        /// </summary>
        private ParentData _moveTarget;

        private UnityEngine.RectTransform _rectTransform;
        private ViewManager _parentViewManager;
        private UnityEngine.Canvas _parentCanvas;
        /// <summary>
        /// Bottom-left world corner of the newest recorded parent at the last StorePreviousPosition
        /// call. Until then it is zero, and Update's first delta is measured from that value.
        /// </summary>
        private UnityEngine.Vector2 _previousPosition;

        private List<ParentData> _parentDataList = new List<ParentData>();

        class ParentData
        {
            public int siblingIndex;
            public UnityEngine.RectTransform parent;
            public UnityEngine.Vector2 anchoredPosition;
        }

        private UnityEngine.RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null) {
                    _rectTransform = GetComponent<UnityEngine.RectTransform>();
                }
                return _rectTransform;
            }
        }

        private ViewManager ParentViewManager
        {
            get
            {
                if (_parentViewManager == null) {
                    _parentViewManager = gameObject.GetComponentInParent<ViewManager>();
                }
                return _parentViewManager;
            }
        }

        private UnityEngine.Canvas ParentCanvas
        {
            get
            {
                if (_parentCanvas == null) {
                    _parentCanvas = gameObject.GetComponentInParent<UnityEngine.Canvas>();
                }
                return _parentCanvas;
            }
        }

        private void Update() 
        {
            if (_parentDataList.Count > 0)
            {
                var moveDelta = GetMovementDelta();
                var anchoredPos = RectTransform.anchoredPosition;
                
                RectTransform.anchoredPosition = new UnityEngine.Vector2(
                    anchoredPos.x + moveDelta.x,
                    anchoredPos.y + moveDelta.y
                );
                
                StorePreviousPosition();
            }
        }

        public void RemoveParentData(int index)
        {
            if (index == 0)
            {
                // Removing the newest entry plans a return to that parent, sibling slot and
                // anchored position. Removing any other index only drops the record.
                _moveTarget = _parentDataList.GetFirst();
            }

            _parentDataList.RemoveAt(index);
        }

        public void PushParentData()
        {
            var parentData = new ParentData();
            parentData.parent = this.transform.parent as UnityEngine.RectTransform;
            parentData.siblingIndex = this.transform.GetSiblingIndex();
            parentData.anchoredPosition = RectTransform.anchoredPosition;
            _parentDataList.Insert(0, parentData);

            _moveTarget = new ParentData();
            _moveTarget.parent = ParentViewManager.transform as UnityEngine.RectTransform;
            // Using childCount as the index asks for the last slot, so the view is drawn after the
            // ViewManager's other children.
            _moveTarget.siblingIndex = ParentViewManager.transform.childCount;
            _moveTarget.anchoredPosition = RectTransform.anchoredPosition;
        }

        public void RefreshInHierarchy()
        {
            if (_moveTarget == null) {
                return;
            }

            RectTransform.SetParent(_moveTarget.parent, true);
            RectTransform.SetSiblingIndex(_moveTarget.siblingIndex);
            // SetParent keeps the world position, but the stored anchored position is written back
            // afterwards, so the view keeps its anchoredPosition values under the new parent.
            RectTransform.anchoredPosition = _moveTarget.anchoredPosition;
            
            _moveTarget = null;
            
            // Taking a new baseline here means parent movement before the reparent is not applied
            // later by Update.
            StorePreviousPosition();
        }

        private UnityEngine.Vector2 GetMovementDelta()
        {
            var corners = new UnityEngine.Vector3[4];
            var parentRT = _parentDataList.GetFirst().parent;
            parentRT.GetWorldCorners(corners);
            var newPosition = new UnityEngine.Vector2(corners[0].x, corners[0].y);
            
            var scale = ParentCanvas.transform.localScale;
            // Dividing by the canvas scale turns world movement into anchored units. Example: the
            // corner moves from x 100 to 130 with a canvas scale of 0.5, adding 60 to
            // anchoredPosition.x.
            return new UnityEngine.Vector2((newPosition.x - _previousPosition.x) * 1 / scale.x, (newPosition.y - _previousPosition.y) * 1 / scale.y);
        }

        private void StorePreviousPosition()
        {
            if (_parentDataList.IsEmpty()) {
                return;
            }

            var corners = new UnityEngine.Vector3[4];
            var parentRT = _parentDataList.GetFirst().parent;
            parentRT.GetWorldCorners(corners);
            _previousPosition = new UnityEngine.Vector2(corners[0].x, corners[0].y);
        }
    }
}
