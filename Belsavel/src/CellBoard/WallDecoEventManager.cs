/*
 * Forwards one wall decoration's drag, rotation and edit-mode notifications as static events. Each
 * event carries the object's IEditableGridItem; drag events add its world position, and rotation
 * adds its local rotation. Enter, will-leave and did-leave edit mode each map to their own event.
 */
using System;
using Belsavel.InputHandling;
using UnityEngine;

namespace Belsavel.CellBoard
{

    [RequireComponent(typeof(IGridObject))]
    public class WallDecoEventManager : MonoBehaviour
    {
        public delegate void WallDecoDragCallback(IEditableGridItem cell, Vector3 position);
        public delegate void WallDecoRotateCallback(IEditableGridItem cell, Quaternion rotation);

        /// <summary>
        /// Empty default delegates let every event be raised with no subscribers.
        /// </summary>
        public static event WallDecoDragCallback OnWallDecoDragStarted = delegate { };
        public static event WallDecoDragCallback OnWallDecoDragUpdated = delegate { };
        public static event WallDecoDragCallback OnWallDecoDragEnded = delegate { };
        public static event WallDecoRotateCallback OnWallDecoRotated = delegate { };
        public static event Action<IEditableGridItem> OnDidEnterWallDecoEditMode = delegate { };
        public static event Action<IEditableGridItem> OnWillLeaveWallDecoEditMode = delegate { };
        public static event Action<IEditableGridItem> OnDidLeaveWallDecoEditMode = delegate { };

        //cache
        private IEditableGridItem _editableGridItem;
        public IEditableGridItem EditableGridItem
        {
            get
            {
                // Looked up on first use and cached. If the GameObject has no IEditableGridItem,
                // the field stays null and the lookup repeats on each access.
                if (_editableGridItem == null)
                {
                    _editableGridItem = gameObject.GetComponent<IEditableGridItem>();
                }
                return _editableGridItem;
            }
        }

        private void OnDragStarted(DraggableObject draggableObject)
        {
            // Drag events pass the dragged object's world position.
            OnWallDecoDragStarted(EditableGridItem, draggableObject.transform.position);
        }

        private void OnDragUpdated(DraggableObject draggableObject)
        {
            OnWallDecoDragUpdated(EditableGridItem, draggableObject.transform.position);
        }

        private void OnDragEnded(DraggableObject draggableObject)
        {
            OnWallDecoDragEnded(EditableGridItem, draggableObject.transform.position);
        }

        private void OnObjectRotated(RotatableObject rotatableObject)
        {
            // Rotation uses the local rotation, relative to the object's parent.
            OnWallDecoRotated(EditableGridItem, rotatableObject.transform.localRotation);
        }

        private void DidEnterCellEditMode()
        {
            OnDidEnterWallDecoEditMode(EditableGridItem);
        }

        /// <summary>
        /// Raised before leaving, while listeners can still act on the item in edit mode;
        /// DidLeaveCellEditMode follows.
        /// </summary>
        private void WillLeaveCellEditMode()
        {
            OnWillLeaveWallDecoEditMode(EditableGridItem);
        }

        private void DidLeaveCellEditMode()
        {
            OnDidLeaveWallDecoEditMode(EditableGridItem);
        }
    }
}
