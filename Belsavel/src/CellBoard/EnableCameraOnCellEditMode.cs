/*
 * Enables this object's camera and resumes it when cell edit mode is entered, and disables it when
 * edit mode is about to be left. It subscribes in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
    [RequireComponent(typeof(Camera))]
    public class EnableCameraOnCellEditMode : MonoBehaviour
    {
        void Awake()
        {
            EditableItemEditMode.OnCellEditModeEntered += HandleOnCellEditModeEntered;
            EditableItemEditMode.OnCellEditModeWillLeave += HandleOnCellEditModeWillLeave;
        }

        void OnDestroy()
        {
            EditableItemEditMode.OnCellEditModeEntered -= HandleOnCellEditModeEntered;
            EditableItemEditMode.OnCellEditModeWillLeave -= HandleOnCellEditModeWillLeave;
        }

        void HandleOnCellEditModeEntered()
        {
            Camera camera = gameObject.GetComponent<Camera>();
            camera.enabled = true;
            camera.Resume();
        }

        void HandleOnCellEditModeWillLeave()
        {
            Camera camera = gameObject.GetComponent<Camera>();
            // The camera is switched off on the will-leave event, before edit mode has finished
            // exiting.
            camera.enabled = false;
        }
    }
}
