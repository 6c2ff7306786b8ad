/*
 * Puts an object into wall edit mode. It enables the game mode, blocks other selection, and
 * narrows the camera's layer mask to the Walls layer. Just before the mode is left it removes the
 * plane dragger and the selection block; once the mode has left, it restores the saved mask and
 * unsubscribes. Destroying the component restores the mask only if the camera still uses the walls
 * mask. The object hears of each step through SendMessage, with no receiver required.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;
using System.Diagnostics;

using Belsavel.Core;
using Belsavel.CameraTools;
using Belsavel.InputHandling;
using Belsavel.GameModes;

public class WallEditModeHandler : MonoBehaviour, ISelectionMode {
    
    SelectionDisabler _selectionDisabler;
    private Stopwatch _arrowWatch;
    private GameObject _arrowUIObject;
    /// <summary>
    /// This is static and nullable, so the layer lookup runs once for all handlers, in the first
    /// Awake.
    /// </summary>
    static LayerMask? _masks;
    LayerMask _prevMasks;
    
    public string SelectionMode
    {
        get { return "WallEditMode"; }
    }
    
    void Awake()
    {
        if (_masks == null)
        {
            _masks = LayerMask.GetMask("Walls");
        }
    }
    void OnDestroy()
    {
        // The saved mask is reapplied only when the camera mask is still limited to walls, so a
        // mask changed elsewhere is left as it is.
        if (CameraController.GetLayerMask() == _masks.Value)
        {
            CameraController.SetLayerMask(_prevMasks);
        }

        WallEditMode.OnWallEditModeWillLeave -= HandleOnWallEditModeWillLeave;
        WallEditMode.OnWallEditModeDidLeave -= HandleOnWallEditModeDidLeave;
    }
    
    public void EnterWallEditMode()
    {
        GameModeManager.Instance.EnableGameMode(typeof(WallEditMode));
        
        _selectionDisabler = new SelectionDisabler(this);
        // The current mask is saved first, so leaving returns the camera to what it showed before,
        // whatever that was.
        _prevMasks = CameraController.GetLayerMask();
        CameraController.SetLayerMask(_masks.Value);

        WallEditMode.OnWallEditModeWillLeave += HandleOnWallEditModeWillLeave;
        WallEditMode.OnWallEditModeDidLeave += HandleOnWallEditModeDidLeave;

        gameObject.SendMessage("DidEnterWallEditMode", SendMessageOptions.DontRequireReceiver);
    }
    
    void HandleOnWallEditModeWillLeave()
    {
        // Dragging is removed before the mode ends, so the wall cannot be moved once the mode is
        // no longer active.
        gameObject.RemoveComponent<DraggableObjectAlongPlane>();
        _selectionDisabler.Dispose();
        gameObject.SendMessage("WillLeaveWallEditMode", SendMessageOptions.DontRequireReceiver);
    }
    
    void HandleOnWallEditModeDidLeave()
    {
        // This restores the mask unconditionally, unlike OnDestroy, which checks the current mask
        // first.
        CameraController.SetLayerMask(_prevMasks);

        // With both handlers removed, only a new EnterWallEditMode call brings this object back
        // into the mode's events.
        WallEditMode.OnWallEditModeWillLeave -= HandleOnWallEditModeWillLeave;
        WallEditMode.OnWallEditModeDidLeave -= HandleOnWallEditModeDidLeave;

        gameObject.SendMessage("DidLeaveWallEditMode", SendMessageOptions.DontRequireReceiver);
    }
}
}
