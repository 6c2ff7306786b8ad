/*
 * Describes a target board cell by cell id, item id, and category pair, read from a tutorial
 * action message, and resolves it to a Cell on demand. GetCell tries the descriptors in a fixed
 * order and caches the first match. Failures are not cached, so every later call searches again
 * and logs another warning.
 */
using Belsavel.CellBoard;
using UnityEngine;

namespace Belsavel.Tutorials
{
    public class TutorialActionCellInfo : ITutorialActionInfo
    {
        private ulong _cellId;
        private int _category;
        private int _subcategory;
        private int _itemId;

        private Cell _cachedCell;

        public ulong CellId { get { return _cellId; } }

        public int Category { get { return _category; } }

        public int Subcategory { get { return _subcategory; } }

        public int ItemId { get { return _itemId; } }

        public TutorialActionCellInfo()
        {
        }

        public TutorialActionCellInfo(TutorialActionMessage message)
        {
            LoadFromMessage(message);
        }

        public virtual void LoadFromMessage(TutorialActionMessage message)
        {
            // Without cellInfo every descriptor stays 0, so GetCell skips all lookups and returns
            // null.
            if (message.cellInfo == null)
            {
                return;
            }

            _itemId = message.cellInfo.itemId;
            _category = message.cellInfo.category;
            _cellId = message.cellInfo.cellId;
            _subcategory = message.cellInfo.subcategory;
        }   

        public Cell GetCell()
        {
            if (_cachedCell != null)
            {
                return _cachedCell;
            }

            // The order is cell id, then item id, then the category pair, with 0 meaning unset.
            // With cellId 0 and itemId 12, the search starts at GetCellWithItemId(12).
            if (_cellId > 0)
            {
                _cachedCell = Cell.GetCellWithCellId(_cellId);
            }

            if (_cachedCell == null && _itemId > 0)
            {
                _cachedCell = Cell.GetCellWithItemId(_itemId);
            }

            if (_cachedCell == null)
            { 
                if (_category > 0 || _subcategory > 0)
                {
                    _cachedCell = Cell.GetCellWithCategory(_category, _subcategory);
                }   
            }

            if (_cachedCell == null)
            {
                Log.Warn("Unable to find cell with description: {0}", ToString());
            }

            return _cachedCell;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}", _cellId, _itemId, _category, _subcategory);
        }
    }
}
