using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Cell board utilities. Assumes that this class is used in a controller/viewcontroller
    /// sense. The board and cell views were structured to provide good performance but
    /// also suffers from callbacking down hell (open calls you, with a callback, you
    /// do an HTTP call, HTTP calls back to you).
    /// 
    /// A good workaround to this is to send values into and out of this class like a
    /// server - e.g. take a delegate to callback on completion of your request (either
    /// directly, or piped through to a paired call back), and take input/output directly
    /// as values, rather than referring to objects in Unity.
    /// </summary>
    public static class CellBoardUtils
    {
        /// <summary>
        /// Helper function to get item counts as a Dictionary keyed by
        /// item ID. table is a Dictionary of objects that store
        /// the number of in-board items we have, keyed by item ID.
        /// 
        /// This includes cells that are being built (the builder needs
        /// a specific amount of items on board).
        /// </summary>
        public static Dictionary<int, int> GetOnAndOffBoardItemCounts()
        {
            var table = new Dictionary<int, int>();
            var boardItems = Singleton<SharedBoard>.Instance.Cells;

            foreach (ICellMessage cell in boardItems)
            {
                // Has not been built yet, so we don't count these as
                // actual items on board yet.
                if (cell.BaseCell.IsUnderConstruction() ||
                    cell.BaseCell.IsBeingBuilt())
                {
                    continue;
                }

                int itemId = cell.BaseCell.itemId;
                // Ids of zero or below carry no item and are never counted.
                if (itemId <= 0)
                {
                    // No item associated with the cell; must be a road.
                    continue;
                }

                if (!table.ContainsKey (itemId))
                {
                    table [itemId] = 0;
                }
                
                ++table [itemId];    
            }

            // Off board items are taken from the user's actual storage.
            var userItems = BoardStorageManager.Instance.UserItems;
            // Stored entries add their count, which may be more than one, unlike board cells that
            // each add one.
            foreach(UserItemMessage itemMessage in userItems.Values)
            {
                var itemId = itemMessage.itemId;
                if (!table.ContainsKey(itemId))
                {
                    table[itemId] = 0;
                }
                // Board and storage counts for the same id are summed into one total.
                table[itemId] += itemMessage.count;
            }

            return table;
        }
    }
}
