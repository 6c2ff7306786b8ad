/*
 * Moves a cell's object onto a shared focus layer as soon as this component starts, and announces
 * that through a static event. Leaving puts the saved layer back, raises a second event and
 * removes the component. focusLayer must be set before any instance starts.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;
using Belsavel.Core;

[RequireComponent(typeof(Cell))]
public class CellFocusMode : MonoBehaviour
{
    public delegate void CellFocusCallback(Cell cell);
    public static event CellFocusCallback OnCellFocusModeEntered = delegate(Cell cell) {};
    public static event CellFocusCallback OnCellFocusModeLeft = delegate(Cell cell) {};

    public static LayerMaskSingle focusLayer;

    LayerMask _storedOriginalLayer;
    Cell _cell;
    void Start()
    {
        HandleCellFocusEnter();
    }
    void HandleCellFocusEnter()
    {
        // Only the root object's layer is saved, so on leaving every child gets this single layer
        // back, not its own earlier one.
        _storedOriginalLayer = (LayerMask)gameObject.layer;
        gameObject.SetLayerRecursively(focusLayer.valueIndex);
        _cell = GetComponent<Cell>();

        OnCellFocusModeEntered(_cell);
    }
    void HandleCellFocusLeft()
    {
        gameObject.SetLayerRecursively((int)_storedOriginalLayer);
        OnCellFocusModeLeft(_cell);

        // Destroy(this) removes only this component; the cell's object stays.
        Destroy(this);
    }
}
}
