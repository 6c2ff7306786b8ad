/*
 * Loads the board's wall tiles and their decorations from the shared board model, and keeps them
 * current as players edit them. ReloadData rebuilds the wall view from Model.Walls. It files each
 * created WallBlock into one of two arrays chosen by rotation and counts finished tiles to raise
 * progress and completion events. Shared events either instantiate a decoration for edit mode or
 * enter wall edit mode. WallTileSwitched pays for or unstores the new tile, records a change
 * event, swaps the array entry, moves any decoration across and stores the old tile. HandleAwake
 * attaches the listeners and HandleOnDestroy detaches them.
 */
using System;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Items;
using Belsavel.Core.Initialization;
using Belsavel.Core.ChangeEvents;
using Belsavel.Events;
using Belsavel.Currency;
using Belsavel.Game.ChangeEvents;

namespace Belsavel.CellBoard {
    public class BoardWallFeature : BoardFeature, IWallDataSource, IWallDecoDataSource, IWallListener, IProgressNotifier, IEventListener {
		/// <summary>
		/// Both events start with an empty delegate, so they can be raised without a null check
		/// even when nobody has subscribed.
		/// </summary>
		public event Action<IProgressNotifier, float> ProgressUpdatedEvent = delegate {};
		public event Action<IProgressNotifier> ProgressCompleteEvent = delegate {};

		public WallDecoGrid wallDecoGrid;
		
        private const string kFeatureName = "BoardWallFeature";
        private const int X_INDEX = 0;
        private const int Z_INDEX = 1;

        private GameObject _view;
		
		/// <summary>
		/// Two arrays, filled by ReloadData. Index 0 (X_INDEX) holds walls whose Y rotation rounds
		/// to 0, and index 1 (Z_INDEX) holds every other rotation. Within an array, the slot is the
		/// tile's position along that wall.
		/// </summary>
		private WallBlock[][] _walls;
		
		private int _numWallTilesToLoad;
		private int _numLoadedWallTiles;
		
		/// <summary>
		/// Ratio of loaded tiles to expected tiles. For example, 3 of 12 gives 0.25. A target of
		/// zero reports 1 so that no division by zero happens.
		/// </summary>
		private float WallTileLoadProgress {
			get {
				if (_numWallTilesToLoad == 0) {
					return 1f;
				}
				return ((float)_numLoadedWallTiles/_numWallTilesToLoad);
			}
		}

		
		public BoardWallFeature() {
			_walls = new WallBlock[2][];
		}

		public SharedBoard Model {
			get {
				return Singleton<SharedBoard>.Instance;
			}
		}

        protected override void HandleAwake() {
            // A grid assigned in the inspector is kept; otherwise one is fetched or added on this
            // object.
            if (wallDecoGrid == null) {
                wallDecoGrid = this.GetOrAddComponent<WallDecoGrid>();
            }
            AttachToEvents();
		}
		
		private void SetupGrid() {
			wallDecoGrid.SetupWithBoundingRect(Model.BoundingRect);
		}

		protected override void HandleOnDestroy() {
			DetachFromEvents();
		}
		
		/// <summary>
		/// Any added expansion triggers a full rebuild of the walls and the deco grid, because
		/// ReloadData re-reads the bounding rect.
		/// </summary>
		private void HandleOnExpansionAdded(int expansionId) {
			ReloadData();
		}
		
        public void AttachToEvents() {
            BoardExpansionFeatureModel.OnExpansionAdded += HandleOnExpansionAdded;
			EventManager.AttachListenerToEvent(InstantiateWallDecoItemEvent.GetSharedEvent(), this);
			EventManager.AttachListenerToEvent(EnterWallEditModeEvent.GetSharedEvent(), this);
        }
		
		public void OnEventReceived(IEvent evt) {
			// The events are told apart by comparing identifiers with the shared event instances;
			// the as-casts below rely on that match.
			if (evt.GetEventIdentifier() == InstantiateWallDecoItemEvent.GetSharedEvent().GetEventIdentifier()) {
				InstantiateWallDecoItemEvent instantiateEvent = evt as InstantiateWallDecoItemEvent;
				InstantiateWallDecoItem(instantiateEvent.ItemId, instantiateEvent.CreationCallback);
			} else if (evt.GetEventIdentifier() == EnterWallEditModeEvent.GetSharedEvent().GetEventIdentifier()) {
				EnterWallEditModeEvent enterEvent = evt as EnterWallEditModeEvent;
				EnterWallEditMode(enterEvent.ItemId);
			}
		}

        public void DetachFromEvents() {
            BoardExpansionFeatureModel.OnExpansionAdded -= HandleOnExpansionAdded;	
			EventManager.DetachListenerForEvent(InstantiateWallDecoItemEvent.GetSharedEvent(), this);
			EventManager.DetachListenerForEvent(EnterWallEditModeEvent.GetSharedEvent(), this);
        }
		
		/// <summary>
		/// Instantiates the wall deco item for edit mode
		/// </summary>
		/// <param name="itemId">Item identifier.</param>
		/// <param name="creationCallback">Creation callback.</param>
		private void InstantiateWallDecoItem(int itemId, Action<WallDecoBlock> creationCallback) {
			ItemInstantiator itemInstantiator = this.GetOrAddComponent<ItemInstantiator>();
			itemInstantiator.InstantiateItem(itemId, (GameObject decorObject) =>{
					WallDecoBlock block = decorObject.GetOrAddComponent<WallDecoBlock>();
					// A new message that carries only the item id, since the decoration is not yet
					// placed on any wall.
					WallDecorationMessage decoMessage = new WallDecorationMessage();
					decoMessage.itemId = itemId;
					block.InitWithData(itemId, decoMessage, this);
					creationCallback(block);
			});

		}
		
		/// <summary>
		/// The shop's or the storage's wall decoration button (their views are not in the project):
		/// a new decoration of the item, in edit mode to be dragged onto a wall; its edit menu's
		/// confirm adds it there.
		/// </summary>
		public void EnterWallDecoPlacementMode(int itemId) {
			// The callback runs once the block exists and puts it into WallDecoEditModeHandler's
			// edit mode. Sending it as a broadcast lets OnEventReceived route it to
			// InstantiateWallDecoItem.
			EventManager.BroadcastEvent(new InstantiateWallDecoItemEvent(itemId, block => block.GetComponent<WallDecoEditModeHandler>().EnterEditMode()));
		}

		/// <summary>
		/// Enters the wall edit mode for a given itemId
		/// </summary>
		/// <param name="itemId">Item identifier.</param>
		public void EnterWallEditMode(int itemId) {
			WallEditModeHandler wallEditModeHandler = gameObject.GetOrAddComponent<WallEditModeHandler>();
			// The static tileId must be set before entering edit mode, because WallTileSwitched
			// later reads it as the id of the tile being placed.
			WallEditMode.tileId = itemId;
			wallEditModeHandler.EnterWallEditMode();
		}
		
		protected override void ReloadData() {
			// Tears down the previous wall hierarchy and stops this component's coroutines before
			// anything is rebuilt.
			if( _view != null) {
				Destroy(_view);
				StopAllCoroutines();
			}
			SetupGrid();

			_view = transform.AddChild("Walls");
			_view.transform.parent = transform;
			_view.transform.localPosition = Vector3.zero;
			// Separate instantiators for wall tiles and for decorations; both live on the new view
			// and are destroyed with it on the next reload.
			ItemInstantiator instantiator = _view.AddComponent<ItemInstantiator>();
			ItemInstantiator decorInstantiator = _view.AddComponent<ItemInstantiator>();
			// Array sizes come from the rounded bounding rect. For example, a width of 10.4 gives
			// 10 X slots.
			_walls[X_INDEX] = new WallBlock[Mathf.RoundToInt(Model.BoundingRect.width)];
			_walls[Z_INDEX] = new WallBlock[Mathf.RoundToInt(Model.BoundingRect.height)];
			// Set before any instantiation so the completion check has its target.
			// _numLoadedWallTiles is reset here, so each reload counts up from zero.
			_numLoadedWallTiles = 0;
			_numWallTilesToLoad = Model.Walls.walls.Count;
			foreach(WallMessage wallMessage in Model.Walls.walls) {
                // Values are copied to locals so that the asynchronous callback below uses this
                // message's data.
                Vector3 position = wallMessage.Position;
                Quaternion rotation = Quaternion.Euler(0, wallMessage.rotation, 0);
				int serverX = wallMessage.ServerX;
				int serverZ = wallMessage.ServerZ;
				WallDecorationMessage decoration = wallMessage.decoration;
                int wallItemId = wallMessage.itemId;
                instantiator.InstantiateItem(wallMessage.itemId, (GameObject wallObject) => {
					WallBlock block = wallObject.GetComponent<WallBlock>();
					// An object without a WallBlock is destroyed but still counted, so the loaded
					// count can still reach its target.
					if (block == null) {
						Destroy(wallObject);
						WallTileFinishedLoading();
						return;
					}
					block.InitWithData(wallMessage, position, rotation, wallItemId, this, this, this);
					// Slot = serverX/120 in integer division when serverX is positive, otherwise
					// serverZ/120. For example, serverX 240 lands in slot 2 of the array picked by
					// rotation.
					_walls[GetIndexForRotation(rotation.eulerAngles.y)][Mathf.RoundToInt(serverX > 0 ? serverX/120 : serverZ/120)] = block;
					//DecoMessage
					if (decoration != null) {
						int itemId = decoration.itemId;
						decorInstantiator.InstantiateItem(itemId, (GameObject decorObject) =>{
							WallDecoBlock deco = decorObject.GetOrAddComponent<WallDecoBlock>();
							deco.InitWithData(itemId, decoration, this);
							block.AddDecoration(deco);
							this.wallDecoGrid.ObjectPlacedOnGrid(deco);
							WallTileFinishedLoading();
                        });
					} else {
						WallTileFinishedLoading();
					}
				});
			}
		}
		
		/// <summary>
		/// Reports loading progress and signals completion once all wall tiles have been loaded.
		/// </summary>
		private void WallTileFinishedLoading() {
			// Each tile's callback increments the count exactly once, and completion fires when
			// the count equals the target set in ReloadData.
			_numLoadedWallTiles++;
			ProgressUpdatedEvent(this, WallTileLoadProgress);
			if (this._numLoadedWallTiles == _numWallTilesToLoad) {
				ProgressCompleteEvent(this);
			}
		}
		
		/// <summary>
		/// A Y angle that rounds to 0 maps to X_INDEX; any other angle, such as 90, maps to
		/// Z_INDEX.
		/// </summary>
		private int GetIndexForRotation(float rotation) {
			int wallIndex;
			if (Mathf.RoundToInt(rotation) == 0) {
				wallIndex = X_INDEX;
			}else {
				wallIndex = Z_INDEX;
			}
			return wallIndex;
		}
		
		public WallBlock GetWallWithCoordinates(Vector3 pos, Quaternion rotation) {
			return GetWallWithCoordinates(pos.x, pos.z, rotation);
		}
		
		public WallBlock GetWallWithCoordinates(IntVector2 gridPosition, Quaternion rotation) {
			return GetWallWithCoordinates(gridPosition.x, gridPosition.y, rotation);
		}
		
		public WallBlock GetWallWithCoordinates(float x, float z, Quaternion rotation) {
			IntVector2 wallIndexes = GetWallIndexesWithCoordinates(x, z, rotation);
			return _walls[wallIndexes.x][wallIndexes.y];
		}
		
		/// <summary>
		/// The array is chosen by the larger coordinate, and ties fall back to rotation. For
		/// example, x=3, z=0 gives (X_INDEX, 3), and x=0, z=2 gives (Z_INDEX, 2). If both
		/// coordinates are positive, no index pair is returned.
		/// </summary>
		private IntVector2 GetWallIndexesWithCoordinates(float x, float z, Quaternion rotation) {
			int wallIndex;
			if (x > z) {
				//x negative wall
				wallIndex = X_INDEX;
			}else if (z > x) {
				//z negative wall
				wallIndex = Z_INDEX;
			}else {
				//corner or middle
				wallIndex = GetIndexForRotation(rotation.eulerAngles.y);
			}
			if (x > 0 && z > 0) {
				//not x negative or z negative, we don't have them!
				return null;
			}
			//clamp it so we don't get out of array index errors!
			x = Mathf.Clamp(x, 0, _walls[X_INDEX].Length - 1);
			z = Mathf.Clamp(z, 0, _walls[Z_INDEX].Length - 1);
			// The slot is the positive coordinate, or else z, after clamping to the array lengths.
			// For example, x=-1, z=4 with 3 Z slots becomes slot 2.
			int otherWallIndex = Mathf.RoundToInt(x > 0 ? x : z);
			return new IntVector2(wallIndex, otherWallIndex);
		}
		
		public WallBlock GetProjectedWallWithCoordinates(Vector3 pos, Quaternion rotation) {
			return GetProjectedWallWithCoordinates(pos.x, pos.z, rotation);
		}
		
		public WallBlock GetProjectedWallWithCoordinates(float x, float z, Quaternion rotation) {
			int wallIndex;
			if (x > z) {
				//x negative wall
				wallIndex = X_INDEX;
			}else if (z > x) {
				//z negative wall
				wallIndex = Z_INDEX;
			}else {
				//corner or middle
				wallIndex = GetIndexForRotation(rotation.eulerAngles.y);
			}
			// Unlike GetWallIndexesWithCoordinates, this never rejects a position. It projects
			// onto the array chosen above using the larger coordinate, clamped to that array's
			// length. For example, x=2, z=5 gives Z_INDEX, slot 5 or the last slot.
			int otherWallIndex = Mathf.RoundToInt(x < z ? z : x);
			otherWallIndex = Mathf.Clamp(otherWallIndex, 0, _walls[wallIndex].Length - 1);
			return _walls[wallIndex][otherWallIndex];
		}
		
		public bool IsWallDecoPlacementValid(IGridObject gridObject) {
			return wallDecoGrid.IsObjectPlacementValid(gridObject);
		}
		
		public void WallTileSwitched(WallBlock oldBlock, WallBlock newBlock) {
			//Steps:
			//1. Remove the item from storage
			//2. Store the original wall block
			//3. Set the wall block reference to the new object
			int itemId = WallEditMode.tileId;
			// True when the tile is bought with currency rather than taken from storage.
			bool shouldCheckCost = false;
			ICellBoardItemMessage cellBoardItemDefinition = Singleton<CellBoardItemList>.Instance.LoadById(itemId);
	
			// A stored copy is used first. Otherwise an unaffordable tile returns before anything
			// is recorded or changed.
			if(BoardStorageManager.Instance.HasItem(itemId)) {
				BoardStorageManager.Instance.UnstoreItem(itemId);
			} else {
				if (!CurrencyManager.Instance.CheckIfUserCanAfford(cellBoardItemDefinition.CellBoardItem)) {
					return;
				}else {
					shouldCheckCost = true;
				}
			}
			
			PlaceWallTileChangeEventMessage ev = new PlaceWallTileChangeEventMessage(itemId, newBlock.transform.localPosition, newBlock.Orientation);
			ChangeEventController.Instance.AddChangeEvent(ev);
			
			EventManager.BroadcastEvent(new PlaceItemEvent(itemId));
			if(shouldCheckCost) {
				// Currency is spent only after the change event is queued and PlaceItemEvent is
				// broadcast.
				CurrencyManager.Instance.SpendCurrency(cellBoardItemDefinition.CellBoardItem);
				EventManager.BroadcastEvent(new GainItemEvent(itemId, 1));
			}
			
			//Store
			IntVector2 wallIndexes = GetWallIndexesWithCoordinates(oldBlock.transform.position.x, oldBlock.transform.position.z, oldBlock.transform.rotation);
			_walls[wallIndexes.x][wallIndexes.y] = newBlock;
			//move the deco to the new block
			if (oldBlock.decorBlock != null) {
				// The decoration is moved before the old block is destroyed, so it stays on the
				// board.
				newBlock.AddDecoration(oldBlock.decorBlock);
			}
			StoreWallBlock(oldBlock);
		}
		
		private void StoreWallBlock(WallBlock block) {
			int itemId = block.TileId;
			
			// The old tile's id goes back into storage before its object is destroyed.
			BoardStorageManager.Instance.StoreBoardItem(itemId);
			block.DestroyBlock();
		}
		
		public void WallDecoAdded(IEditableGridItem deco) {
			// Grid occupancy is updated before static listeners are notified, so they see the new
			// placement state.
			wallDecoGrid.ObjectPlacedOnGrid(deco);
			OnWallDecoAddedToBoard(deco);
		}
		
		public void WallDecoRemoved(IEditableGridItem deco) {
			wallDecoGrid.ObjectRemovedFromGrid(deco);
			OnWallDecoRemovedFromBoard(deco);
		}
		
		/// <summary>
		/// Refuses an unknown id and the same tile again. It also refuses a tile that is neither in
		/// storage nor affordable.
		/// </summary>
		public bool CanSwitchWallTile(int tileId, int originalTileId) {
			ICellBoardItemMessage definition = Singleton<CellBoardItemList>.Instance.LoadById(tileId);
			if (definition == null) {
				return false;
			}
			if (tileId == originalTileId) {
				return false;
			}
			if (!BoardStorageManager.Instance.HasItem(tileId) && !CurrencyManager.Instance.CheckIfUserCanAfford(definition.CellBoardItem)) {
				//not enough resources
				return false;
			}
			return true;
		}
		
		public ItemInstantiator GetItemInstantiator() {
			return gameObject.GetOrAddComponent<ItemInstantiator>();
		}
		
		/// <summary>
		/// Static events are shared by every instance of this feature.
		/// </summary>
		public static event Action<IEditableGridItem> OnWallDecoAddedToBoard = delegate {};
		public static event Action<IEditableGridItem> OnWallDecoRemovedFromBoard = delegate {};
    }
}
