/*
 * Gives each board cell its scene object. A Cell is set up from a board message, loads its item,
 * attaches the item's behaviour components, and keeps its transform, pivot and box collider
 * matched to the item's size and rotation. Moves are committed through the data source, which
 * judges placement and converts positions, and through the listener, which records moves, stores,
 * sells, removals and additions. Load events from the item are passed on as cell events, and
 * CellDidAwake is raised once per refresh. Static lookups map board messages to registered Cell
 * components, and the upgrade path swaps the item id and refreshes the cell.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using System.Collections.Generic;
using Belsavel.InputHandling;
using Belsavel.Items;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Events;

namespace Belsavel.CellBoard
{
    [RequireComponent(typeof(Collider))]
    public class Cell : MonoBehaviour, IEditableGridItem
    {
        public static string kCellLayerName = "Cells";

        //used for calculating object look direction
        private const float kLookAngleThreshold = 45;
        
        [SerializeField]
        protected ICellMessage _cellInfo;

        public CellItem item;
        public Transform pivot;

        /// <summary>
        /// Set only when InitWithMessage gets both a data source and an item. DestroyCell clears
        /// it, and after that CommitPosition returns false.
        /// </summary>
        private ICellDataSource _datasource;
        private ICellListener _listener;
        // This is set to true at first and when RefreshCellItem() is called, so that
        // CellDidAwake is raised only on the first item load after each refresh.
        private bool _cellItemFirstLoad = true;
        /// <summary>
        /// Behaviour components attached for the current item. They are kept so
        /// RefreshItemBehaviors can destroy the ones the next item no longer lists.
        /// </summary>
        private HashSet<Component> _cellItemDefinedBehaviours;

        public delegate void CellCallback(Cell sender);

        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event CellCallback CellDidAwake = delegate {};
        public event CellCallback CellItemLoaded = delegate {};
        public event CellCallback CellItemLoadFailed = delegate {};
        public event CellCallback CellItemCulled = delegate {};
        public event CellCallback CellItemUnloaded = delegate {};
        public delegate void CellTransformCallback(Cell cell, Vector3 fromPosition, Quaternion fromRotation);
        public event CellTransformCallback CellTransformChanged = delegate {};
        public event CellCallback CellItemRefreshed = delegate {};

        public ICellMessage CellInfo { get { return _cellInfo; } private set { _cellInfo = value; } }

        /// <summary>
        /// The single board message is wrapped in an array, so a null message from the board is
        /// skipped and the result is null.
        /// </summary>
        public static Cell GetCellWithCellId(ulong cellId)
        {
            var cellMessage = SharedBoard.Instance.GetCellById(cellId);
            return GetFirstValidCell(new [] { cellMessage });
        }

        public static Cell GetCellWithItemId(int itemId)
        {
            var cellMessageList = SharedBoard.Instance.GetCellsWithItemId(itemId);
            return GetFirstValidCell(cellMessageList);
        }

        public static Cell GetCellWithBaseItemId(int itemId)
        {
            var cellMessageList = SharedBoard.Instance.GetCellsWithBaseItemId(itemId);
            return GetFirstValidCell(cellMessageList);
        }

        public static Cell GetCellWithCategory(int category, int subcategory = 0)
        {
            var cellMessageList = SharedBoard.Instance.GetCellsWithItemCategory(category, subcategory);
            return GetFirstValidCell(cellMessageList);
        }

        /// <summary>
        /// Returns the registered Cell for the first message that has one. Null messages and
        /// messages whose cell has no component in CellRegistry are skipped, and an empty list or
        /// no match gives null.
        /// </summary>
        private static Cell GetFirstValidCell(ICellMessage[] cellMessageList)
        {
            Cell cellComponent = null;
            foreach (var cellMessage in cellMessageList)
            {
                if (cellMessage == null) { continue; }
                var cellId = cellMessage.BaseCell.cellId;
                cellComponent = CellRegistry.Instance.GetCellById(cellId);
                if (cellComponent != null) { return cellComponent; }
            }
            return null;
        }

        /// <summary>
        /// The name and message are set even without a data source. In that case, or when there is
        /// no item, no item events are subscribed, the behaviour set is not created and no item is
        /// loaded.
        /// </summary>
        public void InitWithMessage(ICellMessage cellMessage, ICellDataSource cellDataSource, ICellListener listener)
        {
            gameObject.name = string.Format("Cell_{0} ({1},{2})", cellMessage.BaseCell.cellId, cellMessage.BaseCell.ServerX, cellMessage.BaseCell.ServerZ);
            CellInfo = cellMessage;

            if (cellDataSource == null) { return; }

            if (item == null)
            {
                UnityEngine.Debug.LogWarning("Cell has no item.", this);
                return;
            }

            _datasource = cellDataSource;
            _listener = listener;

            // These handlers are removed again in OnDestroy.
            item.CellItemLoaded += OnCellItemLoaded;
            item.CellItemUnloaded += OnCellItemUnloaded;
            item.CellItemLoadFailed += OnCellItemLoadFailed;
            item.CellItemCulled += OnCellItemCulled;

            _cellItemDefinedBehaviours = new HashSet<Component>();

            RefreshCellItem();
        }

        /// <summary>
        /// The item is set up first because SetObjectName reads item.Name and the behaviour and
        /// entity steps read item.ItemInfo. Pass false to keep the current transform, as
        /// CellBuildingBehaviour does when building finishes.
        /// </summary>
        public void RefreshCellItem(bool resetPosition = true)
        {
            item.SetupWithId(CellInfo.BaseCell.itemId);
            SetObjectName();

            if (resetPosition)
            {
                ResetPosition();
            }

            RefreshItemBehaviors();
            ConfigureEntities();

            _cellItemFirstLoad = true;
            CellItemRefreshed(this);
        }

        /// <summary>
        /// Builds the new behaviour set from the item and destroys each earlier behaviour that is
        /// not in it; components in both sets are kept. If the cell is no longer on SharedBoard,
        /// nothing is attached and the old set is dropped without destroying its components.
        /// </summary>
        public void RefreshItemBehaviors()
        {
            var updatedBehaviours = new HashSet<Component>();

            if (SharedBoard.Instance.GetCellById(_cellInfo.BaseCell.cellId) != null)
            {
                updatedBehaviours = AttachItemBehaviours();

                foreach (var cellBehaviour in _cellItemDefinedBehaviours)
                {
                    if (cellBehaviour != null && !updatedBehaviours.Contains(cellBehaviour))
                    {
                        Destroy(cellBehaviour);
                    }
                }
            }

            _cellItemDefinedBehaviours = updatedBehaviours;
        }

        /// <summary>
        /// A cell in build state uses the subclass's building prefab. Otherwise the item's own
        /// prefabName is used, or "item_" plus the base item id when that name is empty. Example:
        /// an item with no prefabName whose base id is 12 gives "item_12".
        /// </summary>
        public virtual string CellItemPrefabName(int itemId)
        {
            if (IsInBuildState)
            {
                return DefaultBuildingStatePrefabName(itemId);
            }

            var itemMessage = CellBoardItemList.Instance.LoadById(itemId);
            var prefabName = itemMessage.CellBoardItem.prefabName;

            if (string.IsNullOrEmpty(prefabName))
            {
                prefabName = DefaultItemPrefabName(ItemUpgradeManager.Instance.BaseItemId(itemId));
            }

            return prefabName;
        }

        /// <summary>
        /// Ids of zero or below give null.
        /// </summary>
        public virtual string DefaultItemPrefabName(int itemId)
        {
            if (itemId <= 0)
            {
                return null;
            }

            return "item_" + itemId;
        }

        private void SetObjectName()
        {
            if (item == null) { return; }
            gameObject.name = string.Format("{0} ({1},{2})", item.Name, CellInfo.BaseCell.ServerX, CellInfo.BaseCell.ServerZ);
        }

        /// <summary>
        /// Returns an empty set when the item or its message is missing, or when filtering gives
        /// null. Otherwise it returns the components for the filtered behaviour type names, fetched
        /// or added on this object.
        /// </summary>
        private HashSet<Component> AttachItemBehaviours()
        {
            if (item == null || item.ItemInfo == null) { return new HashSet<Component>(); }

            var itemMessage = item.ItemInfo;
            var itemBehaviours = FilteredItemBehaviours(itemMessage.CellBoardItem.behaviours);

            if (itemBehaviours == null) { return new HashSet<Component>(); }

            var iCellBehaviors = gameObject.GetOrAddComponentsFromStringArray(itemBehaviours);
            return new HashSet<Component>(iCellBehaviors);
        }

        /// <summary>
        /// Only items with at least one entity get a MultiEntityItem; an existing one is reused and
        /// initialised again.
        /// </summary>
        private void ConfigureEntities()
        {
            if (item == null || item.ItemInfo == null) { return; }
            var itemMessage = item.ItemInfo;
            
            if (itemMessage.CellBoardItem.Entities != null && itemMessage.CellBoardItem.Entities.Length > 0)
            {
                var component = gameObject.GetOrAddComponent<MultiEntityItem>();
                component.InitializeWithEntities(itemMessage.CellBoardItem.Entities);
            }
        }

        /// <summary>
        /// The list is returned unchanged while the cell is not being built. While it is, the
        /// result starts with CellBuildingBehaviour and keeps only the listed types that
        /// Type.GetType resolves and that carry ShouldAttachWhileBuilding set to true. Names that
        /// don't resolve are dropped.
        /// </summary>
        protected virtual string[] FilteredItemBehaviours(string[] prefilterBehaviours)
        {
            if (!CellInfo.BaseCell.IsBeingBuilt()) { return prefilterBehaviours; }

            var filteredBehaviours = new List<string>();
            filteredBehaviours.Add(typeof(CellBuildingBehaviour).FullName);

            foreach(var behaviour in prefilterBehaviours)
            {
                var type = System.Type.GetType(behaviour);
                if (type != null)
                {
                    var shouldAttachWhileBuildingAttribute = type.GetAttribute<ShouldAttachWhileBuildingAttribute>();
                    if (shouldAttachWhileBuildingAttribute != null && shouldAttachWhileBuildingAttribute.ShouldAttachWhileBuilding)
                    {
                        filteredBehaviours.Add(behaviour);
                    }
                }
            }

            return filteredBehaviours.ToArray();
        }

        /// <summary>
        /// Removes the handlers added in InitWithMessage, so the item keeps no delegates pointing
        /// at a destroyed cell.
        /// </summary>
        private void OnDestroy()
        {
            if (item != null)
            {
                item.CellItemLoaded -= OnCellItemLoaded;
                item.CellItemUnloaded -= OnCellItemUnloaded;
                item.CellItemLoadFailed -= OnCellItemLoadFailed;
                item.CellItemCulled -= OnCellItemCulled;
            }
        }

        private void OnCellItemLoaded()
        {
            if (_cellItemFirstLoad)
            {
                CellDidAwake(this);
                _cellItemFirstLoad = false;
            }
            CellItemLoaded(this);
        }

        private void OnCellItemUnloaded()
        {
            CellItemUnloaded(this);
        }

        private void OnCellItemLoadFailed()
        {
            CellItemLoadFailed(this);
        }

        private void OnCellItemCulled()
        {
            CellItemCulled(this);
        }

        /// <summary>
        /// Keeps the pivot and collider aligned after a rotation.
        /// </summary>
        private void OnObjectRotated(RotatableObject rotatableObject)
        {
            UpdatePivot();
        }

        /// <summary>
        /// Moves the cell in world space, then commits. If the placement is invalid, CommitPosition
        /// restores the stored position and this returns false.
        /// </summary>
        public bool UpdatePosition(UnityEngine.Vector3 position, UnityEngine.Quaternion rotation)
        {
            transform.position = position;
            transform.rotation = rotation;

            return CommitPosition();
        }

        /// <summary>
        /// Validity is checked first, and an invalid spot restores the stored transform. The
        /// previous position and rotation are read from CellInfo before the listener is told, so
        /// CellTransformChanged gets the values from before the move. The transform is snapped to
        /// the data source's model-space position. The gameObject check uses Unity's null
        /// comparison, which is also true for destroyed objects.
        /// </summary>
        public bool CommitPosition()
        {
            if (gameObject == null) { return false; }

            if (_datasource == null) { return false; }

            if (!_datasource.IsCellPlacementValid(this))
            {
                ResetPosition();
                return false;
            }

            var prevPosition = CellInfo.BaseCell.Position;
            var prevRotation = CellInfo.BaseCell.Rotation;

            Vector3 modelSpaceCellPosition = _datasource.GetCellPositionInModelSpace(this);
            transform.localPosition = modelSpaceCellPosition;
            UpdatePivot();

            if (_listener != null)
            {
                _listener.CellMovedToPosition(this, modelSpaceCellPosition, transform.rotation);
            }
            // Named after the position the listener has just stored.
            SetObjectName();

            CellTransformChanged(this, prevPosition, prevRotation);

            return true;
        }

        public void ResetPosition()
        {
            // Takes the local transform from the stored board position and rotation.
            transform.localPosition = CellInfo.BaseCell.Position;
            transform.localRotation = CellInfo.BaseCell.Rotation;
            UpdatePivot();
        }

        /// <summary>
        /// The collider is sized from the unrotated item size in local space, so the cell's own
        /// rotation turns it. Its height comes from item.colliderHeight. A BoxCollider must be on
        /// the object.
        /// </summary>
        private void UpdatePivot()
        {
            pivot.localPosition = PivotLocalPosition();
            pivot.localRotation = Quaternion.identity;

            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            collider.size = new Vector3(item.Size.x, item.colliderHeight, item.Size.y);
            collider.center = pivot.localPosition;
        }

        public void SetItemColliderHeight(float newHeight)
        {
            // A negative height is clamped to zero before the collider is rebuilt.
            item.colliderHeight = Mathf.Max(0f, newHeight);
            UpdatePivot();
        }

        /// <summary>
        /// Square items pivot at the origin. Any other item's pivot moves towards its footprint
        /// centre: a 3x1 item gives (1, 0, 0), or (-1, 0, 0) when PivotAffectedByRotation is true.
        /// </summary>
        private Vector3 PivotLocalPosition()
        {
            if (item.Size.x == item.Size.y) { return Vector3.zero; }

            var xOffsetFromZero = (item.Size.x - 1) / 2f;
            var yOffsetFromZero = (item.Size.y - 1) / 2f;

            if (PivotAffectedByRotation())
            {
                xOffsetFromZero = -xOffsetFromZero;
                yOffsetFromZero = -yOffsetFromZero;
            }

            return new Vector3(xOffsetFromZero, 0, yOffsetFromZero);
        }

        public bool IsCellPlacementValid()
        {
            return _datasource.IsCellPlacementValid(this);
        }
        
        public bool IsItemPlacementValid()
        {
            return IsCellPlacementValid();
        }

        /// <summary>
        /// Adds 90 degrees for items wider than they are deep, then checks whether the y angle
        /// falls in [180, 360). Example: a 3x1 item at 90 degrees gives 180, so true; at 0 degrees
        /// it gives 90, so false. A 1x3 item is true at 180 and 270.
        /// </summary>
        public bool PivotAffectedByRotation()
        {
            var yRotation = Mathf.RoundToInt(transform.localRotation.eulerAngles.y);
            var offset = item.Size.x <= item.Size.y ? 0 : 90;
            yRotation = (yRotation + offset) % 360;

            return yRotation >= 180;
        }

        #region Cell Rotatability

        public virtual bool CanRotateCell()
        {
            if (_cellInfo.BaseCell.IsInPreparation) { return false; }

            // can't rotate while being built or instantly built
            if (IsBeingBuilt()) { return false; }

            // can't rotate while under construction after being built
            if (IsUnderConstruction()) { return false; }

            return true;
        }

        #endregion

        /// <summary>
        /// Uses the stored board rotation, not the live transform, and accepts targets within 45
        /// degrees of the cell's forward direction.
        /// </summary>
        public bool IsFacingCell(Cell cell)
        {
            Vector3 toCellVector = cell.transform.position - transform.position;
            var lookDir = CellInfo.BaseCell.Rotation * Vector3.forward;
            var angle = Vector3.Angle(toCellVector, lookDir);
            return angle % 360 <= kLookAngleThreshold;
        }

        /// <summary>
        /// Compares rounded world positions, so only orthogonal neighbours one unit apart count. A
        /// diagonal (1, 1) sums to 2 and the same position to 0, so both are false. Item sizes are
        /// ignored.
        /// </summary>
        public bool IsAdjacentToCell(Cell cell)
        {
            int xDiff = Mathf.Abs(cell.GridPosition.x - GridPosition.x);
            int zDiff = Mathf.Abs(cell.GridPosition.y - GridPosition.y);
            return (xDiff + zDiff) == 1;
        }

        public Cell[] GetAdjacentCells()
        {
            return _datasource.GetCellsAdjacentToCell(this);
        }

        /// <summary>
        /// The world position rounded to whole units on x and z; z is returned as the vector's y.
        /// </summary>
        public IntVector2 GridPosition
        {
            get
            {
                int x, z;
                Vector3 position = transform.position;
                x = Mathf.RoundToInt(position.x);
                z = Mathf.RoundToInt(transform.position.z);
                return new IntVector2(x, z);
            }
        }

        /// <summary>
        /// The footprint after rotation. Any y angle that is not a multiple of 180 swaps width and
        /// depth: a 2x3 item at 90 or 270 degrees becomes 3x2. With no item the size is 1x1.
        /// </summary>
        public IntVector2 Size
        {
            get
            {
                if (item == null) { return IntVector2.One; }

                var yRotation = Mathf.RoundToInt(transform.localRotation.eulerAngles.y);

                if (yRotation % 180 != 0)
                {
                    return new IntVector2(item.Size.y, item.Size.x);
                }
                return item.Size;
            }
        }

        public bool IsFullyBuilt()
        {
            return CellInfo.BaseCell.IsReady();
        }

        public bool IsBeingBuilt()
        {
            return CellInfo.BaseCell.IsBeingBuilt();
        }

        public bool IsUnderConstruction()
        {
            return CellInfo.BaseCell.IsConstructable;
        }

        #region  IGridObject implementation

        /// <summary>
        /// True only when the item has a positive build maturity and the cell is being built.
        /// </summary>
        protected virtual bool IsInBuildState
        {
            get
            {
                if (BuildMaturity <= 0) { return false; }

                if (IsBeingBuilt())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Subclasses must override this whenever a cell can be in build state, because
        /// CellItemPrefabName calls it then.
        /// </summary>
        public virtual string DefaultBuildingStatePrefabName(int itemId)
        {
            throw new System.Exception("Subclass of Cell should implement DefaultBuildingStatePrefabName(int itemId)");
        }

        public ulong CellId { get { return CellInfo.BaseCell.cellId; } }

        #endregion

        #region  Storable implementation

        /// <summary>
        /// The checks run in order: locked, in preparation, being built, under construction, item
        /// unknown to CellBoardItemList, item not storable. Any one of them refuses.
        /// </summary>
        public virtual bool CanStoreCell()
        {
            if (_cellInfo.BaseCell.IsLocked) { return false; }
            // should not be able to store decoration while in preparation state
            if (_cellInfo.BaseCell.IsInPreparation) { return false; }
            // should not be able to store items when being built/under construction
            if (IsBeingBuilt()) { return false; }
            if (IsUnderConstruction()) { return false; }

            var list = CellBoardItemList.Instance;
            if (!list.ContainsKey(item.ItemId)) { return false; }

            var message = list[item.ItemId];
            if (!message.CellBoardItem.IsStorable) { return false; }

            return true;
        }

        /// <summary>
        /// The cell is destroyed only when the listener reports that the store succeeded, and that
        /// result is returned.
        /// </summary>
        public bool StoreCell()
        {
            var didStore = _listener.StoreCell(this);

            if (didStore)
            {
                DestroyCell();
            }

            return didStore;
        }

        #endregion

        #region Sellable implementation

        /// <summary>
        /// Selling has fewer conditions than storing: only a lock, an unknown item or an item
        /// marked non-sellable refuses.
        /// </summary>
        public virtual bool CanSellCell()
        {
            if (_cellInfo.BaseCell.IsLocked) { return false; }

            var list = CellBoardItemList.Instance;
            if (!list.ContainsKey(item.ItemId)) { return false; }

            var message = list[item.ItemId];
            if (message.CellBoardItem.IsNonSellable) { return false; }

            return true;
        }

        public void SellCell()
        {
            var didSell = _listener.SellCell(this);
            if (didSell)
            {
                DestroyCell();
            }
        }

        #endregion

        public void RemoveCell()
        {
            _listener.RemoveCell(this);
            DestroyCell();
        }

        /// <summary>
        /// References are cleared before Destroy, which completes at the end of the frame. Calls
        /// made in between see no data source, so CommitPosition returns false.
        /// </summary>
        public void DestroyCell()
        {
            _listener = null;
            _datasource = null;

            Destroy(gameObject);
        }

        public bool IsAlreadyPurchasedCell()
        {
            return _datasource.IsAlreadyPurchasedCell(this);
        }

        /// <summary>
        /// The start time is set before the listener adds the cell, so the added cell already
        /// carries its build finish time.
        /// </summary>
        public bool AddCell()
        {
            SetupStartTime();
            return _listener.AddCell(this);
        }

        /// <summary>
        /// Stores the finish time, not the start. With maturity 300 and Now 1000, startTime becomes
        /// 1300, which CellBuildingModel reads as MatureTime. Items without maturity keep their
        /// startTime.
        /// </summary>
        public virtual void SetupStartTime()
        {
            if (BuildMaturity > 0)
            {
                CellInfo.BaseCell.startTime = Belsavel.Core.TimeUtils.Now + BuildMaturity;
            }
        }

        /// <summary>
        /// Zero for item ids not in CellBoardItemList.
        /// </summary>
        public int BuildMaturity
        {
            get
            {
                if (!CellBoardItemList.Instance.ContainsKey(CellInfo.BaseCell.itemId))
                {
                    return 0;
                }

                var message = CellBoardItemList.Instance[CellInfo.BaseCell.itemId];
                return message.CellBoardItem.buildMaturity;
            }
        }

        #region IEditableItem + IEditableGridItem implementations

        public virtual int ItemId
        {
            get { return this.item.ItemId; }
        }

        public virtual Transform ObjectTransform
        {
            get { return transform; }
        }

        public virtual bool CanRotateEditableItem()
        {
            return CanRotateCell();
        }

        /// <summary>
        /// Turns the cell 90 degrees through the RotatableCell component on the same object.
        /// </summary>
        public virtual void RotateEditableItem()
        {
            var rotatable = GetComponent<RotatableCell>();
            rotatable.RotateObject(90);
        }

        public virtual bool CanStoreEditableItem()
        {
            return CanStoreCell();
        }

        public virtual bool StoreEditableItem()
        {
            return StoreCell();
        }

        public virtual bool CanSellEditableItem()
        {
            return CanSellCell();
        }

        public virtual void SellEditableItem()
        {
            SellCell();
        }

        public virtual void RemoveItem()
        {
            RemoveCell();
        }

        public virtual bool IsPlacedInWorld()
        {
            return IsAlreadyPurchasedCell();
        }

        public virtual bool AddItem()
        {
            return AddCell();
        }

        #endregion

        #region Upgrade implementation

        private bool CanUpgrade(ICellBoardItemUpgradeDataSource upgradeDataSource)
        {
            if (upgradeDataSource == null) { return false; }
            if (!upgradeDataSource.CanUpgrade(this)) { return false; }

            return true;
        }

        /// <summary>
        /// The delegate is told before the item id changes. The new id then gets a fresh start time
        /// from its own build maturity, the cell is refreshed with a position reset, the delegate
        /// is told again, and UpgradeItemEvent carries the new id. Returns false with nothing
        /// changed when the data source is null or refuses.
        /// </summary>
        public bool Upgrade(ICellBoardItemUpgradeDataSource upgradeDataSource, ICellBoardItemUpgradeDelegate upgradeDelegate)
        {
            if (!CanUpgrade(upgradeDataSource)) { return false; }

            if (upgradeDelegate != null)
            {
                upgradeDelegate.CellItemWillUpgrade(this);
            }

            CellInfo.BaseCell.itemId = upgradeDataSource.UpgradedItemId(this);
            SetupStartTime();

            RefreshCellItem();

            if (upgradeDelegate != null)
            {
                upgradeDelegate.CellItemUpgraded(this);
            }

            EventManager.BroadcastEvent(new UpgradeItemEvent(CellInfo.BaseCell.itemId));

            return true;
        }

        /// <summary>
        /// The upgrade screen's buy button (the screen's view is not in the project): the parts
        /// the next level still lacks, bought with favor.
        /// </summary>
        public void OnBuyUpgradePartsPressed()
        {
            // Nothing is bought when no parts are missing.
            var upgradeModel = new ItemUpgradeModel(ItemId);
            if (upgradeModel.NeedsParts)
            {
                upgradeModel.BuyAllParts();
            }
        }

        /// <summary>
        /// The upgrade screen's upgrade button: with every part at hand, the parts are used up and
        /// the cell becomes the next level.
        /// </summary>
        public void OnUpgradePressed()
        {
            // Does nothing while parts are missing or the data source refuses. Parts are used up
            // before Upgrade runs. The listener acts as the upgrade delegate only if it implements
            // that interface; otherwise null is passed.
            var upgradeModel = new ItemUpgradeModel(ItemId);
            var upgradeDataSource = new ItemUpgradeDataSource();
            if (upgradeModel.NeedsParts || !upgradeDataSource.CanUpgrade(this)) { return; }

            upgradeModel.UseAllParts();
            Upgrade(upgradeDataSource, _listener as ICellBoardItemUpgradeDelegate);
        }
        
        #endregion
    }
}
