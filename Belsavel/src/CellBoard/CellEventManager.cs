/*
 * Turns per-object messages into static events that carry the object's IEditableGridItem. The
 * messages are drag start, update and end, rotation, and the three edit-mode messages that
 * CellEditModeHandler sends. This lets listeners subscribe once for every cell instead of once per
 * object.
 */
using System;
using UnityEngine;

namespace Belsavel.CellBoard
{
    [RequireComponent(typeof(IGridObject))]
    public class CellEventManager : MonoBehaviour
    {
        public delegate void CellDragCallback(IEditableGridItem cell, Vector3 position);
        public delegate void CellRotateCallback(IEditableGridItem cell, Quaternion rotation);

        private IEditableGridItem _editableGridItem;
        /// <summary>
        /// Looked up lazily and cached. If the object has no IEditableGridItem, the lookup runs
        /// again on each access and returns null.
        /// </summary>
        public IEditableGridItem EditableGridItem
        {
            get {
                if (_editableGridItem == null)
                {
                    _editableGridItem = gameObject.GetComponent<IEditableGridItem>();
                }
                return _editableGridItem;
            }
        }

        /// <summary>
        /// Each event starts with an empty delegate, so raising it needs no null check, even when
        /// nothing is subscribed.
        /// </summary>
        public static event CellDragCallback OnCellDragStarted = delegate {};
        public static event CellDragCallback OnCellDragUpdated = delegate {};
        public static event CellDragCallback OnCellDragEnded = delegate {};
        public static event CellRotateCallback OnCellRotated = delegate {};

        public static event Action<IEditableGridItem> OnDidEnterCellEditMode = delegate {};
        public static event Action<IEditableGridItem> OnWillLeaveCellEditMode = delegate {};
        public static event Action<IEditableGridItem> OnDidLeaveCellEditMode = delegate {};

        private void OnDragStarted(Belsavel.InputHandling.DraggableObject draggableObject)
        {
            // Drag events pass the world position of the dragged transform.
            OnCellDragStarted(EditableGridItem, draggableObject.transform.position);
        }

        private void OnDragUpdated(Belsavel.InputHandling.DraggableObject draggableObject)
        {
            OnCellDragUpdated(EditableGridItem, draggableObject.transform.position);
        }

        private void OnDragEnded(Belsavel.InputHandling.DraggableObject draggableObject)
        {
            OnCellDragEnded(EditableGridItem, draggableObject.transform.position);
        }

        private void OnObjectRotated(Belsavel.InputHandling.RotatableObject rotatableObject)
        {
            // Rotation passes the local rotation, not the world rotation.
            OnCellRotated(EditableGridItem, rotatableObject.transform.localRotation);
        }

        /// <summary>
        /// Receives the DidEnterCellEditMode message that CellEditModeHandler sends with
        /// SendMessage.
        /// </summary>
        private void DidEnterCellEditMode()
        {
            OnDidEnterCellEditMode(EditableGridItem);
        }

        private void WillLeaveCellEditMode()
        {
            OnWillLeaveCellEditMode(EditableGridItem);
        }

        private void DidLeaveCellEditMode()
        {
            OnDidLeaveCellEditMode(EditableGridItem);
        }
    }
}
