/*
 * Places a decoration item on a wall block and edits it there. InitWithData loads the item's
 * catalog entry by id, caches its footprint, and attaches behaviours plus edit and selection
 * components; Awake separately makes the object tappable. While dragging, OnDragUpdated copies the
 * rotation of the projected wall. CommitPosition then moves the decoration to another wall, snaps
 * it back onto its own wall, or destroys it. The add, store, sell and move paths each queue a
 * change event whose coordinates come from a wall's clamped world position, and each goes through
 * WallBlock.AddDecoration or RemoveDecoration so the wall's message and this object's wall link
 * stay in step.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Items;
using Belsavel.Currency;
using Belsavel.Core.ChangeEvents;
using Belsavel.Events;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Wall deco block. Handles placement on walls and things like that.
    /// </summary>
    ///
    /// <remarks>
    /// Class still mostly depends on BaseCell
    /// client messages for item metadata, since we currently only have 1
    /// additional int for our grid coordinates (by wall), and 1 for orientation.
    /// </remarks>
    [RequireComponent(typeof(Collider))]
    public class WallDecoBlock : MonoBehaviour, IEditableGridItem
    {
        const float kWallOffsetMultiplier = -0.5f;
        public const string kLayerName = "WallDeco";

        private const string kFeatureName = "WallDecoBlock";

        #region decoration
        /// <summary>
        /// Catalog footprint of the item; _invertedSize below holds it with x and y swapped, and
        /// Size chooses between the two by rotation.
        /// </summary>
        private int _itemId;
        private IntVector2 _size;
        private IntVector2 _invertedSize;

        /// <summary>
        /// Supplies wall lookups by grid position or projection and decides whether a placement is
        /// valid.
        /// </summary>
        private IWallDecoDataSource _dataSource;

        /// <summary>
        /// Catalog entry read by the store and sell checks; it is left unset when InitWithData
        /// finds no entry for the id and returns early.
        /// </summary>
        private CellBoardItemMessage _message;
        #endregion

        #region wall
        /// <summary>
        /// Back reference to the hosting wall, written only through SetWall; null means the
        /// decoration is not placed, which IsPlacedInWorld reports.
        /// </summary>
        private WallBlock _wall;
        public WallBlock Wall
        {
            get { return _wall; }
        }

        /// <summary>
        /// Placement data that WallBlock.AddDecoration copies into the wall's own message when this
        /// decoration is attached.
        /// </summary>
        private WallDecorationMessage _wallDecorationMessage;
        public WallDecorationMessage WallDecorationMessage
        {
            get { return _wallDecorationMessage; }
        }
        #endregion

        public int ItemId
        {
            get { return _itemId; }
        }

        /// <summary>
        /// Must run before any member that reads _message, _size or _dataSource. If the id is not
        /// in the catalog, only the fields and name are set: the size stays zero and no behaviours
        /// or edit components are added here.
        /// </summary>
        public void InitWithData(int inItemId, WallDecorationMessage wallDecoMessage, IWallDecoDataSource dataSource)
        {
            // save the decoration data
            _itemId = inItemId;
            _wallDecorationMessage = wallDecoMessage;

            _dataSource = dataSource;

            ICellBoardItemMessage cellBoardItem = CellBoardItemList.Instance.LoadById(_itemId);
            gameObject.name = string.Format("Decoration {0}", _itemId);

            if (cellBoardItem == null)
            {
                return;
            }

            // get the message data
            _message = cellBoardItem.CellBoardItem;

            // get the width and the height
            ICellBoardItemMessage itemMessage = CellBoardItemList.Instance.LoadById(_itemId);
            _size = itemMessage.CellBoardItem.Size;
            // Example: a catalog size of (2,1) gives _size (2,1) and _invertedSize (1,2).
            _invertedSize = new IntVector2(_size.y, _size.x);

            AttachBehaviours(cellBoardItem);
            gameObject.GetOrAddComponent<WallDecoEventManager>();

            gameObject.GetOrAddComponent<WallDecoEditModeHandler>();
            gameObject.GetOrAddComponent<SelectableObject>();
        }

        /// <summary>
        /// Adds the components named in the item's behaviours array; nothing is added when that
        /// array is null.
        /// </summary>
        private void AttachBehaviours(ICellBoardItemMessage itemMessage)
        {
            if(itemMessage.CellBoardItem.behaviours != null)
            {
                gameObject.GetOrAddComponentsFromStringArray(itemMessage.CellBoardItem.behaviours);
            }
        }
        
#region wall_specific
        /// <summary>
        /// Only updates the back reference, without reparenting or touching any message; WallBlock
        /// calls it when attaching and detaching.
        /// </summary>
        public void SetWall(WallBlock block)
        {
            _wall = block;
        }
#endregion

        /// <summary>
        /// Runs before InitWithData, so the object is tappable with itself as listener even when
        /// initialisation returns early.
        /// </summary>
        void Awake()
        {
            var tapObject = gameObject.GetOrAddComponent<TappableObject>();
            tapObject.listener = gameObject;
            gameObject.GetOrAddComponent<WallDecoEditModeHandler>();
        }

        /// <summary>
        /// Outcomes: a valid drop on a different wall moves the item; a valid drop on the same wall
        /// after it was unparented reattaches it; an invalid drop on a placed item sends it back to
        /// its current wall; an item with no wall is destroyed. Unity's overloaded equality makes a
        /// destroyed object compare equal to null, which is the one case returning false.
        /// </summary>
        public bool CommitPosition()
        {
            if (gameObject == null)
            {
                return false;
            }

            if( IsItemPlacementValid() && IsPlacedInWorld() )
            {
                // The target wall is found from the footprint-adjusted GridPosition and the
                // current rotation.
                WallBlock wall = _dataSource.GetWallWithCoordinates(GridPosition, transform.rotation);

                if(_wall != wall && wall != null && _wall != null)
                {
                    MoveItem(wall);
                }
                else if (_wall != null && _wall.transform != transform.parent)
                {
                    // The item still belongs to this wall but was lifted off it during the drag;
                    // AddDecoration reparents and recentres it.
                    _wall.AddDecoration(this);
                }
            }
            else if(_wall != null)
            {
                _wall.AddDecoration(this);
            }
            else
            {
                // Reached only when _wall is null, i.e. an item that never got onto a wall.
                DestroyBlock();
            }
            
            return true;
        }

        /// <summary>
        /// Both the old and new wall coordinates are taken from the walls' world positions with
        /// negative x and z clamped to 0 before conversion and rounding; for example x of -0.3
        /// becomes 0. The old wall's orientation must be read before newWall.AddDecoration, because
        /// that call detaches this item from the old wall and clears _wall through SetWall.
        /// </summary>
        private void MoveItem( WallBlock newWall )
        {
            // get the current position
            Vector3 position = _wall.gameObject.transform.position;
            position.x = ((position.x < 0) ? 0 : position.x);
            position.z = ((position.z < 0) ? 0 : position.z);
            position = position.ClientToServerVector();

            var oldCoordinates = new IntVector2(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z));

            // get the projected position
            position = newWall.gameObject.transform.position;
            position.x = ((position.x < 0) ? 0 : position.x);
            position.z = ((position.z < 0) ? 0 : position.z);
            position = position.ClientToServerVector();

            var projectedCoordinates = new IntVector2(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z));

            // tell the server
            IChangeEvent moveEvent = new MoveWallDecoChangeEventMessage(oldCoordinates, 
                projectedCoordinates, 
                _itemId, 
                _wall.Orientation, 
                newWall.Orientation);
            
            // The move event is queued before the item is reattached to the new wall.
            Singleton<ChangeEventController>.Instance.AddChangeEvent(moveEvent);

            newWall.AddDecoration(this);
        }

        public void DestroyBlock()
        {
            Destroy(gameObject);
        }

#region IEditableItem
        public Transform ObjectTransform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// Read from the catalog flag on the cached entry.
        /// </summary>
        public bool CanStoreEditableItem()
        {
            return _message.IsStorable;
        }

        /// <summary>
        /// Wall decorations cannot be rotated, so RotateEditableItem does nothing.
        /// </summary>
        public bool CanRotateEditableItem()
        {
            return false;
        }

        public void RotateEditableItem()
        {
        }
        
        /// <summary>
        /// Storage is updated first; if it refuses, nothing else changes. Here x and z are rounded
        /// before the server conversion, unlike the move and sell paths, which round afterwards.
        /// </summary>
        public bool StoreEditableItem()
        {
            if(!CanStoreEditableItem())
            {
                return false;
            }

            bool isSuccessful = BoardStorageManager.Instance.StoreBoardItem(_itemId, 1, true);

            if(!isSuccessful)
            {
                return false;
            }

            // get the current position
            Vector3 position = _wall.gameObject.transform.position;
            // Example: x of 3.6 becomes 4 and x of -0.2 becomes 0.
            position.x = ((position.x < 0) ? 0 : Mathf.Round(position.x));
            position.z = ((position.z < 0) ? 0 : Mathf.Round(position.z));
            position = position.ClientToServerVector();

            // send event
            StoreWallDecoChangeEventMessage storeMessage = new StoreWallDecoChangeEventMessage(
                Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z), _itemId, _wall.Orientation);
            
            // The event is queued before RemoveDecoration, which destroys this object and clears
            // _wall, so all reads of _wall must come first.
            Singleton<ChangeEventController>.Instance.AddChangeEvent(storeMessage);

            // delete this object and remove it from the wall
            _wall.RemoveDecoration();
            
            return true;
        }

        public bool CanSellEditableItem()
        {
            return !_message.IsNonSellable;
        }

        /// <summary>
        /// Queues the sell event, credits the catalog selling price as cash, then detaches from the
        /// wall and destroys the object. As with storing, _wall is read before RemoveDecoration
        /// clears it.
        /// </summary>
        public void SellEditableItem()
        {
            if (!CanSellEditableItem())
            {
                return;
            }

            Vector3 position = _wall.gameObject.transform.position;
            position.x = ((position.x < 0) ? 0 : position.x);
            position.z = ((position.z < 0) ? 0 : position.z);
            position = position.ClientToServerVector();

            SellWallDecoChangeEventMessage sellMessage = new SellWallDecoChangeEventMessage(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z), _itemId, _wall.Orientation);
            Singleton<ChangeEventController>.Instance.AddChangeEvent(sellMessage);

            ICellBoardItemMessage itemMessage = CellBoardItemList.Instance.LoadById(_itemId);
            CurrencyManager.Instance.AddCurrency(itemMessage.CellBoardItem.sellingPrice, CurrencyManager.CurrencyType.CASH);

            _wall.RemoveDecoration();
        }

        public bool IsItemPlacementValid()
        {
            return _dataSource.IsWallDecoPlacementValid(this);
        }

        public bool IsPlacedInWorld()
        {
            return (_wall != null);
        }

        /// <summary>
        /// Checks run in order: the id must be in the catalog, then the placement must be valid,
        /// then an unplaced copy in storage wins over price. For example, an item the user cannot
        /// afford still passes if one copy sits in storage.
        /// </summary>
        public bool CanAddItem()
        {
            CellBoardItemList list = Singleton<CellBoardItemList>.Instance;
            if (!list.ContainsKey(_itemId))
            {
                return false;
            }
            else if(!IsItemPlacementValid())
            {
                return false;
            }
            else
            {
                var itemMessage = list[_itemId];
                
                // Check if user has an unplaced item of this type first.
                if (BoardStorageManager.Instance.HasItem(_itemId))
                {
                    return true;
                }
                else if(!CurrencyManager.Instance.CheckIfUserCanAfford(itemMessage.CellBoardItem))
                {
                    return false;
                }
            }

            return true;
        }

        public bool AddItem()
        {
            if (!CanAddItem())
            {
                return false;
            }
            
            // AddDecoration reparents this object to the wall, so the parent position read next is
            // that wall's position.
            WallBlock wall = _dataSource.GetWallWithCoordinates(GridPosition, transform.rotation);

            wall.AddDecoration(this);

            // get the current position
            Vector3 position = gameObject.transform.parent.position;
            position.x = ((position.x < 0) ? 0 : position.x);
            position.z = ((position.z < 0) ? 0 : position.z);
            position = position.ClientToServerVector();

            IChangeEvent addEvent;

            // Storage is checked before UnstoreItem, so the event type reflects ownership before
            // the stored copy is taken out.
            if( BoardStorageManager.Instance.HasItem(_itemId) )
            {
                // send event
                addEvent = new UnstoreWallDecoChangeEventMessage(
                    Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z), _itemId, wall.Orientation);

                // place the item
                BoardStorageManager.Instance.UnstoreItem(_itemId);
            }
            else
            {
                // send event
                addEvent = new AddWallDecoChangeEventMessage(
                    Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z), _itemId, wall.Orientation);

                CellBoardItemList list = Singleton<CellBoardItemList>.Instance;
                var itemMessage = list[_itemId];
                CurrencyManager.Instance.SpendCurrency(itemMessage.CellBoardItem);

                // The broadcasting event is only for the "received new item" event 
                // (specifically for the quest update).
                if(!BoardStorageManager.Instance.HasItem(_itemId))
                {
                    // GainItemEvent is broadcast for a newly bought item so that have or gain
                    // quest tasks can recount.
                    EventManager.BroadcastEvent(new GainItemEvent(_itemId, 1));
                }
                
                EventManager.BroadcastEvent(new PlaceItemEvent(_itemId));
            }
            
            // Whichever event was built is queued last, after storage or currency has already
            // changed locally.
            Singleton<ChangeEventController>.Instance.AddChangeEvent(addEvent);
            
            return true;
        }

        /// <summary>
        /// The wall link is cleared without destroying the object, and then the object destroys
        /// itself.
        /// </summary>
        public void RemoveItem()
        {
            if (_wall)
            {
                // It could be that the item is being edited but no parent has been moved to it yet
                // so wall would possibly not have the reference to the item yet
                _wall.RemoveDecoration(false);
            }

            DestroyBlock();
        }

        /// <summary>
        /// Shifts the world position back by half the footprint beyond one cell, floors it, and
        /// clamps it at 0. Example: x 5.2 with Size.y 3 gives 5.2 - 1 = 4.2, which floors to 4; z
        /// 0.3 with Size.x 2 gives 0.3 - 0.5 = -0.2, which floors to -1 and clamps to 0.
        /// </summary>
        public IntVector2 GridPosition
        {
            get
            {
                var x = Mathf.Max(0, Mathf.FloorToInt(transform.position.x - ((Size.y - 1) / 2f))); 
                var z = Mathf.Max(0, Mathf.FloorToInt(transform.position.z - ((Size.x - 1) / 2f))); 
                IntVector2 gridPosition = new IntVector2(x, z);
                
                return gridPosition;
            }
        }

        /// <summary>
        /// Returns the catalog size when this object or its parent has a y rotation that rounds to
        /// 90 degrees, and the swapped size otherwise, including at 180 and 270. For example, a
        /// (2,1) item reports (2,1) at 90 degrees and (1,2) at 0.
        /// </summary>
        public IntVector2 Size
        {
            get 
            {
                // rounds just in case
                if ((Mathf.RoundToInt(gameObject.transform.eulerAngles.y) == 90) || 
                        ((gameObject.transform.parent != null) && (Mathf.RoundToInt(gameObject.transform.parent.eulerAngles.y) == 90)))
                {
                    return _size;
                }
                else
                {
                    return _invertedSize;
                }
            }
        }
#endregion

        /// <summary>
        /// Only the rotation follows the projected wall; the position is untouched, and the
        /// rotation is kept when no wall is projected.
        /// </summary>
        public void OnDragUpdated()
        {
            WallBlock projectedWall = _dataSource.GetProjectedWallWithCoordinates(transform.position, transform.rotation);
            if (projectedWall != null)
            {
                transform.rotation = projectedWall.transform.rotation;
            }
        }
    }
}
