/*
 * Calls SnapToTarget when cell edit mode is about to end and again when the component is
 * destroyed. It stays subscribed to the edit-mode event from Awake until OnDestroy.
 */
namespace Belsavel.CellBoard
{
using UnityEngine;

using Belsavel.Core;
using Belsavel.Items;
using Belsavel.InputHandling;

public class RotatableCell : RotatableObject
{
    void Awake()
    {
        EditableItemEditMode.OnCellEditModeWillLeave += HandleOnCellEditModeWillLeave;
    }

    void OnDestroy()
    {
        EditableItemEditMode.OnCellEditModeWillLeave -= HandleOnCellEditModeWillLeave;
        SnapToTarget();
    }
    void HandleOnCellEditModeWillLeave()
    {
        SnapToTarget();
    }
}
}
