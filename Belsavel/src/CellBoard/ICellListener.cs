using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Receives a cell's changes. The bool methods return whether the board accepted the change.
    /// </summary>
    public interface ICellListener
    {
        bool AddCell(Cell cell);
        void CellMovedToPosition(Cell cell, Vector3 position, Quaternion rotation);
        bool StoreCell(Cell cell);
        bool SellCell(Cell cell);
        void RemoveCell(Cell cell);
    }
}
