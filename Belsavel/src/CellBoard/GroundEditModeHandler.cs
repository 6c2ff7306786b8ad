/*
 * Puts an object into ground edit mode. It enables the game mode, blocks other selection, and
 * narrows the camera's layer mask to the Ground layer. The earlier mask comes back when the mode
 * reports it has left, or when this component is destroyed while the camera still uses the ground
 * mask. The two leave handlers are subscribed only by EnterGroundEditMode. The object hears of
 * each step through SendMessage, which needs no receiver.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;
using System.Diagnostics;

using Belsavel.CameraTools;
using Belsavel.GameModes;
using Belsavel.InputHandling;

public class GroundEditModeHandler : MonoBehaviour, ISelectionMode {

    SelectionDisabler _selectionDisabler;
    private Stopwatch _arrowWatch;
    private GameObject _arrowUIObject;
    /// <summary>
    /// This is static and nullable, so the mask name is looked up once per type, in the first
    /// Awake.
    /// </summary>
    static LayerMask? _masks;
    LayerMask _prevMasks;
    
    public string SelectionMode
    {
        get { return "GroundEditMode"; }
    }

    void Awake()
    {
        if (_masks == null)
        {
            // GetMask returns a bit mask, not a layer index, and that mask is what
            // CameraController compares and sets.
            _masks = LayerMask.GetMask("Ground");
        }
    }
    void OnDestroy()
    {
        // The saved mask is reapplied only while the camera is still limited to the ground mask.
        if (CameraController.GetLayerMask() == _masks.Value)
        {
            CameraController.SetLayerMask(_prevMasks);
        }

        GroundEditMode.OnGroundEditModeWillLeave -= HandleOnGroundEditModeWillLeave;
        GroundEditMode.OnGroundEditModeDidLeave -= HandleOnGroundEditModeDidLeave;
    }

    public void EnterGroundEditMode()
    {
        GameModeManager.Instance.EnableGameMode(typeof(GroundEditMode));

        _selectionDisabler = new SelectionDisabler(this);
        // The mask in use is saved before it is replaced, so leaving restores whatever was active,
        // not a fixed value.
        _prevMasks = CameraController.GetLayerMask();
        CameraController.SetLayerMask(_masks.Value);

        GroundEditMode.OnGroundEditModeWillLeave += HandleOnGroundEditModeWillLeave;
        GroundEditMode.OnGroundEditModeDidLeave += HandleOnGroundEditModeDidLeave;

        gameObject.SendMessage("DidEnterGroundEditMode", SendMessageOptions.DontRequireReceiver);
    }

    void HandleOnGroundEditModeWillLeave()
    {
        // This handler is subscribed only in EnterGroundEditMode, where the disabler is created,
        // so it is never null here.
        _selectionDisabler.Dispose();
        gameObject.SendMessage("WillLeaveGroundEditMode", SendMessageOptions.DontRequireReceiver);
    }

    void HandleOnGroundEditModeDidLeave()
    {
        CameraController.SetLayerMask(_prevMasks);

        // After unsubscribing, a later exit of the mode reaches this object only if
        // EnterGroundEditMode runs again.
        GroundEditMode.OnGroundEditModeWillLeave -= HandleOnGroundEditModeWillLeave;
        GroundEditMode.OnGroundEditModeDidLeave -= HandleOnGroundEditModeDidLeave;

        gameObject.SendMessage("DidLeaveGroundEditMode", SendMessageOptions.DontRequireReceiver);
    }
}
}
