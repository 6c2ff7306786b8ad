/*
 * Builds and runs the scene side of the shared board model. ReloadData recreates a container
 * object, sizes the grid from the model's bounding rect and instantiates one cell per cell
 * message, then reports progress as each cell's item loads, fails or is culled. Cells are moved,
 * stored, sold, upgraded and added through here, which keeps the SharedBoard model, the grid's
 * occupancy and the queued change events in step and raises static events for listeners. New cells
 * take an id one above _highestCellId, which rises as cells load or are added. Adding a cell
 * either takes the item from storage or buys it.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Initialization;
using Belsavel.Currency;
using Belsavel.Events;
using Belsavel.InputHandling;
using Belsavel.Items;
using UnityEngine;
using Belsavel.Core.ChangeEvents;

namespace Belsavel.CellBoard
{
    public class BoardManager : BoardFeature, ICellDataSource, ICellListener, ICellBoardItemUpgradeDelegate, IProgressNotifier
    {
        //prefabs
        public GameObject cellPrefab;

        /// <summary>
        /// Must name a type implementing ICellMessage; CreateCell builds messages from it with
        /// Activator, so the type needs a public parameterless constructor, and a null reference
        /// makes CreateCell return null.
        /// </summary>
        [TypeReferences.ClassImplements(typeof(ICellMessage))]
        public TypeReferences.ClassTypeReference cellMessageType;

        /// <summary>
        /// Parent of every instantiated cell; ReloadData destroys and recreates it, so all old
        /// cells go with it.
        /// </summary>
        private GameObject _boardView;

        //boardModel, using serialize field as a hack to show it in inspector
        [SerializeField]
        public SharedBoard Model
        {
            // Always reads the SharedBoard singleton; the manager keeps no copy of the board.
            get { return SharedBoard.Instance; }
        }

        /// <summary>
        /// Largest cell id seen so far; reset and raised in SetupCells, raised in AddCell, and read
        /// by CreateCell for the next id. CreateCell itself does not raise it.
        /// </summary>
        private ulong _highestCellId = 0;

        //instance
        public static BoardManager Instance;

        //board grid
        public Grid grid;

        // IProgressNotifier
        public event Action<IProgressNotifier, float> ProgressUpdatedEvent = delegate { };
        public event Action<IProgressNotifier> ProgressCompleteEvent = delegate { };

        /// <summary>
        /// Progress counters for the initial load: with 4 cells, the third callback reports 3/4 =
        /// 0.75 and the fourth reports 1.0 and fires ProgressCompleteEvent.
        /// </summary>
        private int _totalCellsToLoad, _totalCellsLoaded;

        //callbacks
        public delegate void CellCallback(Cell cell);
        public delegate void CellSetupCallback(List<Cell> cells);

        /// <summary>
        /// The empty default delegates let these events be raised with no subscribers and no null
        /// check.
        /// </summary>
        public static event CellCallback OnCellAddedToBoard = delegate { };
        public static event CellCallback OnCellRemovedFromBoard = delegate { };
        public static event CellSetupCallback OnInitialCellsAddedToBoard = delegate { };
        public static event CellCallback OnCellTransformChanged = delegate {};

        //
        //********** Unity methods
        //

        protected override void HandleAwake()
        {
            // The factory is given this board, and Instance is set here so other components can
            // reach it once Awake has run.
            BoardCellFactory.Instance = new BoardCellFactory(this);
            Instance = this;

            if (cellPrefab == null)
            {
                // Fallback so Instantiate has something to copy when no prefab is assigned.
                cellPrefab = new GameObject("ERROR_CELL_NOT_FOUND");
            }

            if (grid == null)
            {
                grid = gameObject.GetOrAddComponent<Grid>();
            }
        }

        void Start()
        {
            // Subscribed in Start and removed in HandleOnDestroy; keep the two paired so a
            // destroyed board is not called on expansion.
            BoardExpansionFeatureModel.OnExpansionAdded += HandleOnExpansionAdded;
        }

        protected override void HandleOnDestroy()
        {
            BoardExpansionFeatureModel.OnExpansionAdded -= HandleOnExpansionAdded;
        }

        /// <summary>
        /// Called by BoardFeature to force a data reload
        /// </summary>
        protected override void ReloadData()
        {
            // Order matters: _boardView must exist before SetupCells, because
            // InstantiateBoardElement parents to it, and the grid must be sized before cells are
            // placed on it.
            if (_boardView != null)
            {
                Destroy(_boardView);
            }

            _boardView = new GameObject(Model.Description);
            _boardView.transform.parent = transform;
            transform.position = Model.Position;
            SetupGrid();
            SetupCells();
        }

        private void SetupGrid()
        {
            grid.SetupWithBoundingRect(Model.BoundingRect);
        }

        private void SetupCells()
        {
            // With no cell list, the counters and _highestCellId keep their values from the
            // previous load and no setup event fires.
            if (Model.Cells == null)
            {
                return;
            }

            _highestCellId = 0;
            _totalCellsToLoad = Model.Cells.Count;
            _totalCellsLoaded = 0;

            List<Cell> cells = new List<Cell>();
            foreach (ICellMessage cellMessage in Model.Cells)
            {
                GameObject cellGameObject = InstantiateBoardElement(cellPrefab);
                Cell cell = cellGameObject.GetComponent<Cell>();
                // Listeners go on before InitWithMessage, so a load outcome the cell raises during
                // init is still counted.
                AttachCellItemListeners(cell);
                cell.InitWithMessage(cellMessage, this, this);

                ulong cellId = cellMessage.BaseCell.cellId;
                if (cellId > _highestCellId)
                {
                    _highestCellId = cellId;
                }

                cells.Add(cell);
                grid.ObjectPlacedOnGrid(cell);
            }
            // Fired once, after every cell is initialised and placed on the grid, with the full
            // list.
            OnInitialCellsAddedToBoard(cells);
        }

        /// <summary>
        /// Failed, culled and loaded each count once toward progress. Unsubscribing right after
        /// keeps a cell from counting a second time.
        /// </summary>
        private void HandleCellItemLoadFailed(Cell sender)
        {
            UpdateItemLoadProgress();
            RemoveCellItemListeners(sender);
        }

        private void HandleCellItemCulled(Cell sender)
        {
            UpdateItemLoadProgress();
            RemoveCellItemListeners(sender);
        }

        private void HandleCellItemLoaded(Cell sender)
        {
            UpdateItemLoadProgress();
            RemoveCellItemListeners(sender);
        }

        private void UpdateItemLoadProgress()
        {
            _totalCellsLoaded++;
            // The float cast avoids integer division, which would report 0 until the last cell.
            float progress = _totalCellsLoaded/(float) _totalCellsToLoad;
            ProgressUpdatedEvent(this, progress);
            // Exact equality, so completion fires once, when the last expected cell reports. With
            // zero cells no callback runs and neither event fires.
            if (_totalCellsLoaded == _totalCellsToLoad)
            {
                ProgressCompleteEvent(this);
            }
        }

        private void AttachCellItemListeners(Cell cell)
        {
            cell.CellItemLoaded += HandleCellItemLoaded;
            cell.CellItemLoadFailed += HandleCellItemLoadFailed;
            cell.CellItemCulled += HandleCellItemCulled;
        }

        private void RemoveCellItemListeners(Cell cell)
        {
            cell.CellItemLoaded -= HandleCellItemLoaded;
            cell.CellItemLoadFailed -= HandleCellItemLoadFailed;
            cell.CellItemCulled -= HandleCellItemCulled;
        }

        private GameObject InstantiateBoardElement(GameObject prefab)
        {
            GameObject instance = Instantiate(prefab);
            // Needs _boardView, so only valid after ReloadData has run.
            instance.transform.parent = _boardView.transform;
            return instance;
        }

        public void HandleOnExpansionAdded(int expansionId)
        {
            // Re-reads the model's rect so the grid grows to the expanded board.
            grid.ExpandWithBoundingRect(Model.BoundingRect);
        }

        public bool IsCellPlacementValid(Cell cell)
        {
            return grid.IsObjectPlacementValid(cell);
        }

        public Vector3 GetCellPositionInModelSpace(Cell cell)
        {
            return grid.GetObjectPositionInGrid(cell);
        }

        public Cell[] GetCellsAdjacentToCell(Cell cell)
        {
            // Half a slot's diagonal: with SlotSize 1 this is 0.7071, and the cast distance is
            // 0.7171 after the tolerance.
            var cellRadius = Mathf.Sqrt(2) * grid.SlotSize * 0.5f;
            var spherecastTolerance = 0.01f;
            var fullRadius = cellRadius + spherecastTolerance;

            // The sphere starts one full radius below the cell and sweeps up to the cell's
            // position. That catches colliders within about half a slot diagonal of it on the cell
            // layer.
            var spherecastOrigin = cell.CellInfo.BaseCell.Position + Vector3.down * fullRadius;
            var ray = new Ray(spherecastOrigin, Vector3.up);
            int mask = LayerMaskExtensions.NamesToMask(new string[] { Cell.kCellLayerName });
            var hits = Physics.SphereCastAll(ray, cellRadius, fullRadius, mask);

            if (hits.Length == 0)
            {
                return new Cell[0];
            }

            var adjacentCells = new List<Cell>();
            foreach (var hit in hits)
            {
                var go = hit.collider.gameObject;
                var adjacentCell = go.GetComponent<Cell>();

                // Hits on that layer without a Cell component are ignored; the cell's own
                // IsAdjacentToCell does the final filtering.
                if (adjacentCell == null)
                    continue;

                if (cell.IsAdjacentToCell(adjacentCell))
                {
                    adjacentCells.Add(adjacentCell);
                }
            }

            return adjacentCells.ToArray();
        }

        public bool IsAlreadyPurchasedCell(Cell cell)
        {
            return Model.IsAlreadyPurchasedCell(cell.CellId);
        }

        public void CellMovedToPosition(Cell cell, Vector3 position, Quaternion rotation)
        {
            // The model is updated first, then the grid re-registers the cell at its new place,
            // and listeners hear of it last.
            Model.SetCellPosition(cell.CellInfo.BaseCell.cellId, position, rotation);
            grid.ObjectPlacedOnGrid(cell);

            OnCellTransformChanged(cell);
        }

        /// <summary>
        /// Store a cell.
        /// WARNING: This should be the only entry path for cells to be stored
        /// </summary>
        /// <param name="cell"></param>
        public bool StoreCell(Cell cell)
        {
            // The cell leaves the board only if the model accepts the store. On false, nothing
            // here changes.
            bool success = Model.StoreCell(cell.CellId);
            if (success)
            {
                RemoveCell(cell);

                return true;
            }
            return false;
        }

        public bool SellCell(Cell cell)
        {
            // Nothing changes on either early false. Otherwise cash is added, then the sell event
            // is queued, then the cell is removed.
            if (! cell.CanSellEditableItem())
            {
                return false;
            }

            CellBoardItemList cellBoardItemList = CellBoardItemList.Instance;
            if (! cellBoardItemList.ContainsKey(cell.item.ItemId)) return false;
            ICellBoardItemMessage cellBoardItemMessage = cellBoardItemList[cell.item.ItemId];

            CurrencyManager.Instance.AddCurrency(cellBoardItemMessage.CellBoardItem.sellingPrice, CurrencyManager.CurrencyType.CASH);

            SellCellChangeEventMessage sellCellEvent = new SellCellChangeEventMessage(cell.CellId);
            ChangeEventController.Instance.AddChangeEvent(sellCellEvent);

            RemoveCell(cell);

            return true;
        }

        public void CellItemWillUpgrade(Cell cell)
        {
        }

        /// <summary>
        /// The cell holds the next item of its chain: the upgrade is queued for the server.
        /// </summary>
        public void CellItemUpgraded(Cell cell)
        {
            ChangeEventController.Instance.AddChangeEvent(new UpgradeCellChangeEventMessage(cell.CellId, cell.ItemId));
        }

        public virtual bool CanAddCell(Cell cell)
        {
            
            // You can only add a cell if we know about that item, there is a cell, and the user can afford/move it
            if (cell == null) return false;
            // An item unknown to ItemList or missing from CellBoardItemList cannot be added.
            IItemMessage itemMessage = ItemList.Instance.LoadById(cell.item.ItemId);
            if (itemMessage == null) return false;
            
            CellBoardItemList cellBoardItemList = CellBoardItemList.Instance;
            if (! cellBoardItemList.ContainsKey(cell.item.ItemId)) return false;
            ICellBoardItemMessage cellBoardItemMessage = cellBoardItemList[cell.item.ItemId];
            bool isAffordable = CurrencyManager.Instance.CheckIfUserCanAfford(cellBoardItemMessage.CellBoardItem);
            
            // An item held in storage passes even when unaffordable. An unaffordable item not in
            // storage is refused.
            if (!BoardStorageManager.Instance.HasItem(cell.item.ItemId) && !isAffordable) return false;

            return true;
        }

        public Cell RecommendedPointForNewItem(Cell cell)
        {
            // Searches for a free spot: it tries the centre, then +x, +z, +x+z, -x, -z, -x-z. If
            // none is free, it restarts from the last candidate. From (5,0,5) the first pass tries
            // (5,5),(6,5),(5,6),(6,6),(4,5),(5,4),(4,4), and the next starts at (4,4).
            Vector3 center = RecommendedPointForCategoryItem(cell);
            Vector3 xDirection = new Vector3(1, 0, 0);
            Vector3 zDirection = new Vector3(0, 0, 1);
            Vector3 negXDirection = new Vector3(-1, 0, 0);
            Vector3 negZDirection = new Vector3(0, 0, -1);
            Vector3 checkPoint = center;
            
            // Stops once the last candidate leaves the grid bounds. The cell is returned either
            // way, so callers cannot tell from the result whether a free spot was found.
            while (checkPoint.x < grid.bounds.width && checkPoint.z < grid.bounds.height && checkPoint.x >=0 && checkPoint.z >= 0)
            {
                // This is the point closest to the recommended point
                if (cell.UpdatePosition(center, cell.transform.rotation)) break;
                
                // A candidate that is not free snaps the cell back to its stored position, so
                // UpdatePosition's answer decides, not the cell's place after it.
                checkPoint = center + xDirection;
                if (cell.UpdatePosition(checkPoint, cell.transform.rotation)) break;
                
                checkPoint = center + zDirection;
                if (cell.UpdatePosition(checkPoint, cell.transform.rotation)) break;
                
                checkPoint = center + xDirection + zDirection;
                if (cell.UpdatePosition(checkPoint, cell.transform.rotation)) break;

                checkPoint = center + negXDirection;
                if (cell.UpdatePosition(checkPoint, cell.transform.rotation)) break;
                
                checkPoint = center + negZDirection;
                if (cell.UpdatePosition(checkPoint, cell.transform.rotation)) break;
                
                checkPoint = center + negXDirection + negZDirection;
                if (cell.UpdatePosition(checkPoint, cell.transform.rotation)) break;

                // Each failed pass moves the centre one step diagonally toward the origin, so the
                // loop ends within the grid's extent.
                center = checkPoint;
            }
            return cell;
        }

        public Vector3 RecommendedPointForCategoryItem(Cell cell)
        {
            // Start from the middle of the ship
            Vector3 shipCenter = new Vector3(Mathf.Round(grid.bounds.width / 2f), 0f, Mathf.Round(grid.bounds.height / 2f));
            
            // See if anything else is the same server cateogory
            ICellMessage[] sameItemCategoryCells = SharedBoard.Instance.GetCellsWithItemCategory(cell.item.Category, 0);

            // See which server-cateogoy (eg. ship, showcase) cell is closest to center (ie, re-writing it's path is cheaper)
            ICellMessage closestCell = null;
            // The starting 0 is never compared: the closestCell null check takes the first match,
            // and the strict < keeps the earliest of equally close cells.
            float closestDistance = 0;
            if (sameItemCategoryCells != null)
            {
                foreach (ICellMessage message in sameItemCategoryCells)
                {
                    Vector3 position = message.BaseCell.Position;
                    float distance = Vector3.Distance(position, shipCenter);
                    if (closestCell == null || distance < closestDistance)
                    {
                        closestCell = message;
                        closestDistance = distance;
                    }
                }
            }

            // If there's nothing to re-write, then return the ship's center
            if (closestCell != null)
            {
                // The search in RecommendedPointForNewItem starts on this occupied cell's spot, so
                // the new item lands beside the most central cell of its category.
                return closestCell.BaseCell.Position;
            }

            return shipCenter;
        }

        public void EnterGroundEditMode(int itemId)
        {
            // Adds the handler on first use. The static tileId must be set before
            // EnterGroundEditMode reads it.
            GroundEditModeHandler groundEditModeHandler = gameObject.GetOrAddComponent<GroundEditModeHandler>();
            GroundEditMode.tileId = itemId;
            groundEditModeHandler.EnterGroundEditMode();
        }

        /// <summary>
        /// The shop's or the storage's item button (their views are not in the project): a new
        /// cell of the item at a free spot, lifted into edit mode for placement. Its edit menu's
        /// confirm adds it, bought or taken from storage.
        /// </summary>
        public void EnterCellPlacementMode(int itemId)
        {
            BoardCellFactory.Instance.CreateCell(itemId, cell => cell.GetComponent<CellEditModeHandler>().EnterEditMode());
        }

        public void CreateCell(int itemId, System.Action<Cell> creationCallback)
        {
            // Built at the origin with no rotation, then moved by the search. The callback runs
            // only if a cell was made, so a null cellMessageType means it never runs.
            Cell newCell = CreateCell(itemId, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
            if (newCell != null)
            {
                RecommendedPointForNewItem(newCell);
                creationCallback(newCell);
            }
        }

        private Cell CreateCell(int itemId, Vector3 position, Quaternion rotation)
        {
            if (cellMessageType == null)
            {
                return null;
            }

            // The cell gets id _highestCellId + 1 (42 after 41) but is not yet in the model or on
            // the grid; AddCell does that.
            ICellMessage cellMessage = (ICellMessage) Activator.CreateInstance(cellMessageType.Type);
            GameObject cellGameObject = InstantiateBoardElement(cellPrefab);
            Cell cell = cellGameObject.GetComponent<Cell>();
            cellMessage.BaseCell.cellId = _highestCellId + 1;
            cellMessage.BaseCell.Position = position;
            cellMessage.BaseCell.Rotation = rotation;
            cellMessage.BaseCell.itemId = itemId;
            
            cell.InitWithMessage(cellMessage, this, this);

            return cell;
        }

        /// <summary>
        /// Spend currency to purchase the item
        /// </summary>
        /// <param name="cellItemMessage"></param>
        protected virtual void PurchaseCell(ICellBoardItemMessage cellItemMessage)
        {
            // Virtual so a subclass can change how a purchase is paid for.
            CurrencyManager.Instance.SpendCurrency(cellItemMessage.CellBoardItem);
        }

        /// <summary>
        /// Adds a cell to the game board
        /// </summary>
        /// <param name="cell"></param>
        public bool AddCell(Cell cell)
        {
            // Order: validate, convert the placement to server space, then record it in the model
            // and grid. The change event and the currency or storage update come next, and
            // broadcasts come last.
            if (! CanAddCell(cell)) return false;

            Vector3 cellPosition = GetCellPositionInModelSpace(cell);
            // The server space position and angle are sent rounded to integers in both change
            // messages.
            Vector3 pos = cellPosition.ClientToServerVector();

            int angle = cell.transform.localRotation.ClientToServerRotation();

            bool isNewPurchase = false;

            Model.AddCell(cell.CellInfo);
            grid.ObjectPlacedOnGrid(cell);

            if (cell.CellId > _highestCellId)
            {
                _highestCellId = cell.CellId;
            }
            
            //unstore
            if (BoardStorageManager.Instance.HasItem(cell.item.ItemId))
            {              
                //Add to changeEvent
                UnstoreCellChangeEventMessage unstoreCellMessage = new UnstoreCellChangeEventMessage(cell.CellId, Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z), Mathf.RoundToInt(angle), cell.item.ItemId);
                // The storage branch queues an unstore event and takes the item out of storage; no
                // currency is spent.
                ChangeEventController.Instance.AddChangeEvent(unstoreCellMessage);

                BoardStorageManager.Instance.UnstoreItem(cell.item.ItemId);
            }
            //new purchase
            else
            {
                AddCellChangeEventMessage addCellMessage = new AddCellChangeEventMessage(cell.CellId, Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z), Mathf.RoundToInt(angle), cell.item.ItemId);
                ChangeEventController.Instance.AddChangeEvent(addCellMessage);

                CellBoardItemList cellBoardItemList = CellBoardItemList.Instance;
                // The indexer is used without a ContainsKey check; CanAddCell has already refused
                // items missing from this list.
                ICellBoardItemMessage cellBoardItemMessage = cellBoardItemList[cell.item.ItemId];
                PurchaseCell(cellBoardItemMessage);

                Model.AddPurchasedItem(cell.item.ItemId);

                isNewPurchase = true;
            }
            
            // Refreshed after the model holds the cell, so the item is drawn from its added state.
            cell.RefreshCellItem(false);
            OnCellAddedToBoard(cell);

            // Dispatch event if this was a new purchase
            if (isNewPurchase && ! cell.IsUnderConstruction())
            {
                // GainItemEvent is only for new purchases not under construction; PlaceItemEvent
                // goes out for every add.
                EventManager.BroadcastEvent(new GainItemEvent(cell.item.ItemId, 1));
            }

            EventManager.BroadcastEvent(new PlaceItemEvent(cell.item.ItemId));
            
            return true;
        }

        public void RemoveCell(Cell cell)
        {
            // Grid first, then listeners, then the model. The cell's GameObject is not destroyed
            // here.
            grid.ObjectRemovedFromGrid(cell);
            OnCellRemovedFromBoard(cell);
            Model.RemoveCell(cell.CellId);
        }
    }
}
