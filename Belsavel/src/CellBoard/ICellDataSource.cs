using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// What a cell asks of the board: whether it may stand where it is, where that is in model
    /// space, its neighbours and whether it is already on the board.
    /// </summary>
    public interface ICellDataSource
    {
        bool IsCellPlacementValid(Cell cell);
        Vector3 GetCellPositionInModelSpace(Cell cell);
        Cell[] GetCellsAdjacentToCell(Cell cell);
        bool IsAlreadyPurchasedCell(Cell cell);
    }
}
