/*
 * Builds and maintains the rendered ground of the board from the shared board model's ground
 * blocks, and handles tile swaps reported back by the ground tiles. ReloadData tears down the
 * previous ground view, counts the tiles in every block, then instantiates each block. Each tile
 * handed back, and each skipped block's tiles, advance a loaded-tile counter that drives the
 * progress events. Blocks tied to an expansion are built only once the user's expansion is
 * complete, or later when an expansion-added notification arrives. A tile swap takes the tile from
 * storage or charges currency, records a change event and writes the new tile id back into the
 * model.
 */
using UnityEngine;
using System;

using Belsavel.Core.Protobuf;
using Belsavel.Core;
using Belsavel.Core.Initialization;
using Belsavel.Core.ChangeEvents;

using Belsavel.Game.ChangeEvents;

using Belsavel.Items;
using Belsavel.Events;
using Belsavel.Currency;


namespace Belsavel.CellBoard {
	public class BoardGround : BoardFeature, IGroundDataSource, IGroundListener, IProgressNotifier {

		GameObject _view;
		/// <summary>
		/// _numTilesToLoad is the summed tile count of all ground blocks at the last reload, and
		/// _numLoadedTiles counts tiles handed back or skipped since then. Their ratio is the
		/// reported progress.
		/// </summary>
		int _numTilesToLoad; 
		int _numLoadedTiles;


		/// <summary>
		/// The backing delegates start as no-op lambdas, so they can be invoked without a null
		/// check even when nothing has subscribed.
		/// </summary>
		private Action<IProgressNotifier, float> ProgressUpdated = (a, b) => {};
		private Action<IProgressNotifier> ProgressComplete = (a) => {};
		public event Action<IProgressNotifier, float> ProgressUpdatedEvent { add { ProgressUpdated += value; } remove { ProgressUpdated -= value; } }
		public event Action<IProgressNotifier> ProgressCompleteEvent { add { ProgressComplete += value; } remove { ProgressComplete -= value; } }

		public SharedBoard Model { 
			get { return Singleton<SharedBoard>.Instance; } 
		}


		private float TileLoadProgress {
			get {
				// With no tiles there is nothing to divide by, so progress counts as full.
				// Otherwise, for example, 3 of 12 tiles gives 0.25.
				if(_numTilesToLoad == 0) return 1.0f;
				return (float) _numLoadedTiles / _numTilesToLoad;
			}
		}


		
		protected override void HandleAwake ()
		{
			base.HandleAwake ();
			BoardExpansionFeatureModel.OnExpansionAdded += HandleOnExpansionAdded;
		}

		protected override void HandleOnDestroy() {
			base.HandleOnDestroy();
			BoardExpansionFeatureModel.OnExpansionAdded -= HandleOnExpansionAdded;
		}

		/// <summary>
		/// Builds only the blocks whose expansion id matches the newly added expansion.
		/// </summary>
		private void HandleOnExpansionAdded (int expansionId)
		{
			foreach(GroundBlockMessage groundBlock in Model.Ground.groundBlocks) {
				if(groundBlock.expansionId == expansionId) InstantiateGroundBlock(groundBlock);
			}
		}

		protected override void ReloadData ()
		{
			// Any earlier ground view is discarded, together with coroutines running on this
			// component, before a fresh one is built.
			if(_view != null) {
				Destroy(_view);
				StopAllCoroutines();
			}
			_view = transform.AddChild("Ground");
			_view.transform.parent = transform;
			// The ground sits 0.01 units above the board's local origin.
			_view.transform.localPosition = new Vector3(0, 0.01f, 0);


			// Computing the total number of tiles currently in play
			_numTilesToLoad = _numLoadedTiles = 0;
			foreach(GroundBlockMessage groundBlock in Model.Ground.groundBlocks) {
				_numTilesToLoad += groundBlock.NumTilesX * groundBlock.NumTilesZ;
			}

			// Sequentially instantiate the blocks
			foreach(GroundBlockMessage groundBlock in Model.Ground.groundBlocks) {
				InstantiateGroundBlock(groundBlock);
			}
			// With zero tiles no tile callback will ever run, so completion has to be raised here
			// directly.
			if(_numTilesToLoad == 0) ProgressComplete(this);


		}

		/// <summary>
		/// Non-expansion blocks are always built. An expansion block is built only once the user's
		/// expansion with that id reports IsComplete.
		/// </summary>
		private bool CanInstantiateGroundBlock(GroundBlockMessage groundBlock) {
			if (!groundBlock.IsExpansion)
				return true;
			
			UserExpansionMessage expansion = Model.UserExpansion(groundBlock.expansionId);
			return expansion.IsComplete;
		}

		private void InstantiateGroundBlock(GroundBlockMessage groundBlock) {
			if (!CanInstantiateGroundBlock (groundBlock)) {
				// Skipped tiles still count toward progress so the load can finish, and completion
				// is raised here when they are the last ones counted.
				_numLoadedTiles += groundBlock.NumTilesX * groundBlock.NumTilesZ;
				if(_numTilesToLoad > 0 && _numLoadedTiles == _numTilesToLoad) ProgressComplete(this);
				return;
			}
			
			// Each block gets its own container at the block's Position, with its own
			// ItemInstantiator, so its tiles are placed in block-local coordinates.
			GameObject container = new GameObject (string.Format ("GroundBlock w:{0} h:{1} exp:{2}", groundBlock.width, groundBlock.height, groundBlock.expansionId));
			container.transform.parent = _view.transform;
			container.transform.localPosition = groundBlock.Position;
			ItemInstantiator itemInstantiator = container.AddComponent<ItemInstantiator>();
			for(int x = 0; x < groundBlock.NumTilesX; x++) {
				for(int z = 0; z < groundBlock.NumTilesZ; z++) {
					int tileId = groundBlock.GetTileId(x, z);
					// The tile's x index goes on the world Z axis and its z index on the world X
					// axis, and the grid coordinates follow the same swap. For a block at Position
					// (10, 0, 4), tile x=1, z=2 sits at local (2, 0, 1) with GridX 5 and GridZ 12.
					Vector3 position = new Vector3(z, 0, x);
					int gridX = x + Mathf.RoundToInt(groundBlock.Position.z);
					int gridZ = z + Mathf.RoundToInt(groundBlock.Position.x);
					itemInstantiator.InstantiateItem(tileId, (newObject) => {
						newObject.transform.localPosition = position;
						GroundBlock groundComponent = newObject.GetComponent<GroundBlock>();
						// Objects without a GroundBlock component are destroyed but are still
						// counted below, so the load can still reach completion.
						if(groundComponent == null) {
							Destroy(newObject);
						} else {
							groundComponent.name = string.Format("Ground w:{0} h:{1} exp:{2}", gridX, gridZ, groundBlock.expansionId);
							groundComponent.GridX = gridX;
							groundComponent.GridZ = gridZ;
							// This component is passed for two parameters because it implements
							// both ground interfaces.
							groundComponent.InitWithListenerAndExpansionId(tileId, this, this, groundBlock.expansionId);
						}
						_numLoadedTiles += 1; ProgressUpdated(this, TileLoadProgress);
						if(_numLoadedTiles == _numTilesToLoad) ProgressComplete(this);
					});
				}
			}
		}

		/// <summary>
		/// Places the tile currently chosen in GroundEditMode. A stored copy is used first;
		/// otherwise the tile is bought. If it is neither stored nor affordable, nothing changes
		/// and no event is recorded.
		/// </summary>
		public void GroundTileSwitched(GroundBlock block) {
			int tileId = GroundEditMode.tileId;

			PlaceGroundTileChangeEventMessage tileSwitchedEvent = new PlaceGroundTileChangeEventMessage(tileId, block.GridX, block.GridZ);
			
			ICellBoardItemMessage item = CellBoardItemList.Instance.LoadById(tileId);
			if (BoardStorageManager.Instance.HasItem (tileId)) {
				BoardStorageManager.Instance.UnstoreItem (tileId);
			} else {
				if (!CurrencyManager.Instance.CheckIfUserCanAfford(item.CellBoardItem))
					return;

				CurrencyManager.Instance.SpendCurrency(item.CellBoardItem);
				EventManager.BroadcastEvent(new GainItemEvent(tileId, 1));
			}

			ChangeEventController.Instance.AddChangeEvent(tileSwitchedEvent);
			// Only the first ground block whose expansion id matches the tile's expansion id is
			// updated.
			foreach(GroundBlockMessage groundBlock in Model.Ground.groundBlocks) {
				if(groundBlock.expansionId == block.ExpansionId) {
					groundBlock.SetTileId(block.Z, block.X, tileId);
					break;
				}
			}

			EventManager.BroadcastEvent(new PlaceItemEvent(tileId));
		}
		
		/// <summary>
		/// Puts one unit of the block's tile item into board storage, then removes the block.
		/// </summary>
		public void StoredGroundBlock(GroundBlock block) {
			BoardStorageManager.Instance.StoreBoardItem (block.TileID);
			block.DestroyBlock ();
		}

		/// <summary>
		/// Refuses unknown item ids and switching a tile to itself. Otherwise the swap is allowed
		/// when the tile is in storage or affordable, the same test GroundTileSwitched applies.
		/// </summary>
		public bool CanSwitchGroundTile (int tileId, int originalTileId)
		{
			ICellBoardItemMessage item = CellBoardItemList.Instance.LoadById(tileId);
			if (item == null)
				return false;
			
			if (tileId == originalTileId)
				return false;
			
			if (!BoardStorageManager.Instance.HasItem (tileId) && !CurrencyManager.Instance.CheckIfUserCanAfford (item.CellBoardItem))
				return false;

			return true;
		}

		/// <summary>
		/// Reuses or adds an ItemInstantiator on this board object itself, separate from the
		/// per-block instantiators.
		/// </summary>
		public ItemInstantiator GetItemInstantiator ()
		{
			return gameObject.GetOrAddComponent<ItemInstantiator> ();
		}
	}
}
