using System;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Cell factory to create cells on the +Grid+ instance of the CellBoard
    /// </summary>
    public class BoardCellFactory
    {
        private BoardManager _boardManager;

        /// <summary>
        /// Every call is forwarded to this BoardManager.
        /// </summary>
        public BoardCellFactory(BoardManager bm)
        {
        	_boardManager = bm;
        }

        /// <summary>
        /// Set from outside; it is null until something assigns it.
        /// </summary>
        public static BoardCellFactory Instance { get; set; }

        public void CreateCell(int itemId, Action<Cell> creationCallback)
        {
        	_boardManager.CreateCell(itemId, creationCallback);
        }

        public void EnterGroundEditModeWithId(int itemId)
        {
    		_boardManager.EnterGroundEditMode(itemId);
        }
    }
}
