/*
 * Enters edit mode for wall decorations. It enables the item edit game mode, blocks other
 * selection, moves the object under the board manager, runs the shared entry steps and adds a
 * pulse effect. Dragging follows the Ground and Walls layers.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;

using Belsavel.Core;
using Belsavel.CameraTools;
using Belsavel.InputHandling;
using Belsavel.GameModes;

public class WallDecoEditModeHandler : CellEditModeHandler
{
    public override void EnterEditMode()
    {
        GameModeManager.Instance.EnableGameMode(typeof(EditableItemEditMode));

        _selectionDisabler = new SelectionDisabler(this);

        gameObject.transform.parent = BoardManager.Instance.transform;

        HandleOnCellEditModeEntered();

        // GetOrAddComponent keeps this to a single pulse effect on the object, even if edit mode
        // is entered again.
        gameObject.GetOrAddComponent<CellPulseEffect>();
    }

    protected override string[] DragAlongLayerMaskNames
    {
        get
        {
            return new string[] {"Ground", "Walls"};
        }
    }

}
}
