using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// This class is responsible for registering all cells.
    /// It listens to cell added/removed on the cell board
    /// and also can retrieve cells by cell id
    /// </summary>
    public class CellRegistry : BoardFeature
    {
        private const string kSingletonName = "CellRegistry";

        #region Singleton Instance Property

        private static CellRegistry _instance = null;

        /// <summary>
        /// Prefers an existing CellRegistry in the scene. Otherwise it creates one as a child of a
        /// "Singletons" root object, which is also created if missing.
        /// </summary>
        public static CellRegistry Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GameObject.FindObjectOfType(typeof(CellRegistry)) as CellRegistry;
                    if (_instance == null) {
                        GameObject root = GameObject.Find("Singletons");
                        if (root == null)
                        {
                            root = new GameObject("Singletons");
                        }

                        GameObject singleton = root.transform.AddChild(kSingletonName);

                        _instance = singleton.AddComponent<CellRegistry>();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// The handlers are added in HandleAwake, so a registry only tracks cells added after it
        /// wakes, unless the initial cells event is raised later.
        /// </summary>
        protected override void HandleAwake()
        {
            BoardManager.OnCellAddedToBoard += CellAdded;
            BoardManager.OnCellRemovedFromBoard += CellRemoved;
            BoardManager.OnInitialCellsAddedToBoard += InitialCellsAdded;
            _cells = new Dictionary<ulong, Cell>();
        }

        protected override void HandleOnDestroy()
        {
            BoardManager.OnCellAddedToBoard -= CellAdded;
            BoardManager.OnCellRemovedFromBoard -= CellRemoved;
            BoardManager.OnInitialCellsAddedToBoard -= InitialCellsAdded;

            // After destroy, _cells is null, so any late event handler would throw.
            _cells.Clear();
            _cells = null;
        }

        protected override void ReloadData()
        {
            // Nothing to do!
        }

        #endregion

        #region Instance

        // Keep references to the cell instead of allow getting of all cells
        // since the CellBoard is likely to change
        [SerializeField]
        private Dictionary<ulong, Cell> _cells = new Dictionary<ulong, Cell>();

        /// Dictionary of indexed cell by cellId, readonly since internal
        /// management is handled by events
        public IEnumerable<Cell> Cells
        {
            // A live view of the dictionary values; enumerating it while cells are added or
            // removed throws.
            get { return _cells.Values; }
        }

        /// Get a single cell by its cell id
        public Cell GetCellById(ulong cellId)
        {
            // Returns null for an unknown id instead of throwing.
            return _cells.GetValueOrDefault(cellId);
        }

        /// Event handler for when a cell is added to the cell board
        private void CellAdded(Cell cell)
        {
            // Dictionary.Add throws when a cell id is added twice.
            _cells.Add(cell.CellId, cell);
        }

        /// Event handler for when a cell is removed to the cell board
        private void CellRemoved(Cell cell)
        {
            _cells.Remove(cell.CellId);
        }

        /// Event handler for when the initial set of cells have been
        /// loaded onto the board
        private void InitialCellsAdded(List<Cell> cellsAdded)
        {
            // The initial load replaces any entries added before it.
            _cells.Clear();
            foreach (var cell in cellsAdded)
            {
                _cells.Add(cell.CellId, cell);
            }
        }

        #endregion
    }
}
