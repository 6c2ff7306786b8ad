/*
 * Holds a board's cell list and user data in the game-context model's Data and answers queries
 * over them. The static Filter methods build predicates, and GetCellsFilteredByCondition applies a
 * predicate to every entry of Data.cells; the lookups by id, item, craft and category each pair
 * one filter with that method. BoundingRect merges the board's server rectangle with every
 * completed user expansion into a client-space Rect, cached until a game-context update or
 * ClearBoundingRectCache resets it. Cell edits change the cell data in place and queue move or
 * store change events on ChangeEventController.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Items;
using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Type of CellMessage
    /// TSingleton is the singleton type of the board
    /// </summary>
    public abstract class Board<TCellMessage, TSingleton> : GameContextModel<BoardMessage, TSingleton> where TCellMessage : ICellMessage where TSingleton : MonoBehaviour
    {
    	/// <summary>
    	/// NullRect marks the bounds as not computed; BoundingRect rebuilds them whenever the field
    	/// holds it.
    	/// </summary>
    	Rect _cachedBoundingRect = RectExtensions.NullRect;

        #region Monobehavior Methods

        protected Board() {}

        void Awake()
        {
            // Subscribes to a static event, so OnDestroy has to remove the handler or the event
            // would keep calling into a destroyed board.
            Core.GameContext.GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
        }

        protected override void OnDestroy()
        {
            Core.GameContext.GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
        }

        #endregion

        #region Refresh Board

        protected void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
        	// Any context update, whatever keys changed, drops the cached bounds, so the next
        	// BoundingRect read rebuilds them from current data.
        	ClearBoundingRectCache();
        }

        #endregion

        #region Filter Methods

        public static Func<TCellMessage, bool> FilterByBaseItemId(int baseItemId)
        {
            Func<TCellMessage, bool> filterCondition = (cellMessage =>
            {
            	int itemId = cellMessage.BaseCell.itemId;
                // Matches the exact item or any item whose base item, per ItemUpgradeManager, is
                // the requested id, so upgraded versions are counted with their base item.
                return itemId == baseItemId || Singleton<ItemUpgradeManager>.Instance.BaseItemId(itemId) == baseItemId;
            });
            return filterCondition;
        }

        public static Func<TCellMessage, bool> FilterByItemId(int itemId)
        {
            Func<TCellMessage, bool> filterCondition = (cellMessage =>
            {
                return cellMessage.BaseCell.itemId == itemId;
            });
            return filterCondition;
        }


        /// <summary>
        /// A zero category or subcategory acts as a wildcard, for each cell on its own.
        /// </summary>
        public static Func<TCellMessage, bool> FilterByCategory(int category, int subcategory = 0)
        {
            Func<TCellMessage, bool> filterCondition = (cellMessage =>
            {
                var item = Singleton<CellBoardItemList>.Instance.LoadById(cellMessage.BaseCell.itemId);
                // Cells whose item id is not in CellBoardItemList never match, even when category
                // and subcategory are both zero.
                if (item == null)
                {
                    return false;
                }
                int matchCategory = category;
                int matchSubcategory = subcategory;
                if (matchCategory == 0)
                {
                    matchCategory = item.CellBoardItem.category;
                }
                if (matchSubcategory == 0)
                {
                    matchSubcategory = item.CellBoardItem.subCategory;
                }
                // Example: category 3, subcategory 0, item of category 3 and subcategory 7:
                // matchSubcategory becomes 7, the test is 3 == 3 && 7 == 7 and the cell matches;
                // with category 0 only the subcategory test remains.
                return item.CellBoardItem.category == matchCategory && matchSubcategory == item.CellBoardItem.subCategory;
            });
            return filterCondition;
        }

        public static Func<TCellMessage, bool> FilterByCellId(ulong cellId)
        {
            Func<TCellMessage, bool> filterCondition = (cellMessage =>
            {
                return cellMessage.BaseCell.cellId == cellId;
            });
            return filterCondition;
        }

        public static Func<TCellMessage, bool> FilterByCraftId(int craftId)
        {
            Func<TCellMessage, bool> filterCondition = (cellMessage =>
            {
                return cellMessage.BaseCell.craftId == craftId;
            });
            return filterCondition;
        }

        #endregion

        #region Public Methods

        public List<object> Cells
        {
            // Returns the live list, so adding or removing through it changes the board data
            // directly.
            get { return Data.cells; }
        }

        public TCellMessage GetCellById(ulong cellId)
        {
            // Scans every cell; FirstOrDefault yields default(TCellMessage) when no cell has this
            // id, which the callers below test against null.
            return GetCellsFilteredByCondition(FilterByCellId(cellId)).FirstOrDefault();
        }

        public TCellMessage[] GetCellsWithBaseItemId(int itemId)
        {
            return GetCellsFilteredByCondition(FilterByBaseItemId(itemId));
        }

        public TCellMessage[] GetCellsWithItemId(int itemId)
        {
            return GetCellsFilteredByCondition(FilterByItemId(itemId));
        }

        public TCellMessage[] GetCellsWithCraftId(int craftId)
        {
            return GetCellsFilteredByCondition(FilterByCraftId(craftId));
        }

        public TCellMessage[] GetCellsWithItemCategory(int category, int subcategory = 0)
        {
            return GetCellsFilteredByCondition(FilterByCategory(category, subcategory));
        }

        public TCellMessage[] GetCellsFilteredByCondition(Func<TCellMessage, bool> filterCondition)
        {
            // Each object in the list is cast to TCellMessage before the filter runs, so every
            // stored entry must be a TCellMessage or the cast throws InvalidCastException.
            var filteredResults = from cell in Cells
                                  select new
                                  {
                                      cellObject = cell,
                                      cellMessage = (TCellMessage)cell
                                  }
                                  into results
                                  where filterCondition(results.cellMessage)
                                  select results;
            var matchingCells =
                from fr in filteredResults
                select fr.cellMessage;

            // ToArray runs the query once; the result is a snapshot, and an empty array when
            // nothing matches.
            return matchingCells.ToArray();
        }

        public Vector3 Position
        {
            get { return Data.Position; }
        }

        public Rect BoundingRect {
        	get {
	        	// Starts from the board's own server rectangle and widens it by each completed
	        	// expansion listed in SharedBoard's user expansions; expansions still in progress
	        	// are skipped.
	        	if(_cachedBoundingRect.IsNullRect())
	        	{
		            int minX = Data.ServerX;
		            int minZ = Data.ServerZ;
		            int maxX = Data.ServerX + Data.ServerWidth;
		            int maxZ = Data.ServerZ + Data.ServerHeight;
		            UserExpansionDictionaryMessage expansions = Singleton<SharedBoard>.Instance.UserExpansions;
		            foreach (var pair in expansions.data)
		            {
						var expansionId = pair.Key;
						var expansion = pair.Value;
		                if (!expansion.IsComplete)
		                {
		                    continue;
		                }
		                // The expansion id has to be found in SharedExpansionList, since its
		                // BaseExpansion is read without a null check.
		                ExpansionMessage expansionMessage = Singleton<SharedExpansionList>.Instance.GetExpansionById(expansionId).BaseExpansion;
		                minX = Math.Min(minX, expansionMessage.ServerX);
		                minZ = Math.Min(minZ, expansionMessage.ServerZ);
		                maxX = Math.Max(maxX, expansionMessage.ServerX + expansionMessage.width);
		                maxZ = Math.Max(maxZ, expansionMessage.ServerZ + expansionMessage.height);
		            }
		            
		            // Example: board at server (0,0) sized 10x10 plus a completed expansion at
		            // (10,0) sized 5x10 gives min (0,0) and max (15,10), so width 15 and height 10
		            // before conversion.
		            int serverWidth = maxX - minX;
		            int serverHeight = maxZ - minZ;
		            Vector3 serverSize = CellBoardExtensions.ServerToClientVector(serverWidth, 0, serverHeight);
		            Vector3 bottomLeftClient = CellBoardExtensions.ServerToClientVector(minX, 0, minZ);
		            // Server X and Z become the Rect's x and y; the client y axis is dropped.
		            _cachedBoundingRect = new Rect(bottomLeftClient.x, bottomLeftClient.z, serverSize.x, serverSize.z);
				}
	            return _cachedBoundingRect;
            }
        }
        
        public void ClearBoundingRectCache() {
        	// The expansion model calls this on SharedBoard when an expansion finishes, so later
        	// adjacency checks see the enlarged board.
        	_cachedBoundingRect = RectExtensions.NullRect;
        }

        public GroundMessage Ground
        {
            get { return Data.ground; }
        }

        public WallFeatureMessage Walls
        {
            get { return Data.walls; }
        }

        public UserItemDictionaryMessage UserItems
        {
            get
            {
                // Creates an empty dictionary on first access and stores it back in Data, so this
                // property never returns null.
                if (Data.userItems == null)
                {
                    Data.userItems = new UserItemDictionaryMessage();
                }
                return Data.userItems;
            }
        }

        public UserExpansionDictionaryMessage UserExpansions
        {
            get { return Data.userExpansions; }
        }

        public List<int> UserPurchasedItems
        {
            get { return Data.userPurchasedItems; }
        }

        public string Description
        {
            get
            {
                // Example output: "Board v3 (w:40,h:30)".
                return String.Format("Board v{0} (w:{1},h:{2})", Data.boardVersion, Data.ServerWidth, Data.ServerHeight);
            }
        }

        public bool IsAlreadyPurchasedItem(int itemID)
        {
            return UserPurchasedItems.Contains(itemID);
        }

        public bool IsAlreadyPurchasedCell(ulong cellId)
        {
            TCellMessage cell = GetCellById (cellId);
            // A cell counts as purchased when it is present on this board, found by a full scan of
            // the cells.
            return !(cell == null);
        }

        public bool AddPurchasedItem(int itemID)
        {
            // Duplicate ids get false, so each id appears in the list at most once.
            if ( IsAlreadyPurchasedItem(itemID) )
            {
                return false;
            }
            UserPurchasedItems.Add(itemID);
            return true;
        }

        public UserExpansionMessage UserExpansion(int expansionId)
        {
            UserExpansionMessage expansion = null;
            UserExpansions.data.TryGetValue(expansionId, out expansion);
            return expansion;
        }

        public void AddUserExpansion(UserExpansionMessage expansion)
        {
            // Dictionary.Add throws ArgumentException if a record for this expansion id already
            // exists.
            Data.userExpansions.data.Add(expansion.expansionId, expansion);
        }

        #endregion

        #region Cell methods

        public bool SetCellPosition(ulong cellId, Vector3 position, Quaternion rotation)
        {
            TCellMessage cell = GetCellById(cellId);
            if (cell == null)
            {
                return false;
            }
            // Unity's Vector3 and Quaternion equality is approximate, so a near-identical pose
            // counts as unchanged: nothing is written, no event is queued and false is returned.
            if (position == cell.BaseCell.Position && rotation == cell.BaseCell.Rotation)
            {
                return false;
            }
            cell.BaseCell.Position = position;
            cell.BaseCell.Rotation = rotation;

            // The event is built after the new pose is written, so it carries the updated cell.
            MoveCellChangeEventMessage moveCellChangeEvent = new MoveCellChangeEventMessage(cell.BaseCell);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(moveCellChangeEvent);

            return true;
        }

        public void AddCell(TCellMessage cellMessage)
        {
            // A null message is ignored.
            if (cellMessage != null)
            {
                Data.cells.Add(cellMessage);
            }
        }

        public void RemoveCell(ulong cellId)
        {
            TCellMessage cellMessage = GetCellById(cellId);
            if (cellMessage != null)
            {
                // List.Remove drops the first entry equal to the found message.
                Cells.Remove(cellMessage);
            }
        }

        public bool CanStoreCell(ulong cellId)
        {
            TCellMessage cellMessage = GetCellById(cellId);
            if (cellMessage == null)
            {
                return false;
            }

            CellBoardItemList itemList = Singleton<CellBoardItemList>.Instance;
            // The item has to be known to CellBoardItemList, marked storable and have free storage
            // space; the first failing check returns false.
            if (!itemList.ContainsKey(cellMessage.BaseCell.itemId))
            {
                return false;
            }

            ICellBoardItemMessage itemMessage = itemList[cellMessage.BaseCell.itemId];

            if (!itemMessage.CellBoardItem.IsStorable)
            {
                return false;
            }
            // Zero or negative space means storage for this item is full.
            if (BoardStorageManager.Instance.GetAvailableSpaceForItem(cellMessage.BaseCell.itemId) <= 0)
            {
                return false;
            }
            
            return true;
        }

        public bool StoreCell(ulong cellId)
        {
            // Repeats every CanStoreCell check, so callers need not call it first.
            if (!CanStoreCell(cellId))
            {
                return false;
            }

            TCellMessage cellMessage = GetCellById(cellId);
            // Puts one unit of the cell's item into storage; if the storage manager refuses, no
            // event is queued.
            if ( !BoardStorageManager.Instance.StoreBoardItem(cellMessage.BaseCell.itemId, 1, true) )
            {
                return false;
            }

            // The cell stays in Data.cells here; only a store change event carrying its id is
            // queued.
            StoreCellChangeEventMessage storeCellChangeEvent = new StoreCellChangeEventMessage(cellMessage.BaseCell.cellId);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(storeCellChangeEvent);

            return true;
        }

        #endregion
    }
}
