/*
 * Turns a board cell into a storage building. It reads the cell's item info to decide whether the
 * item is storage, taking the item's base capacity and using its sub-category as the storage type.
 * It then creates a StorageModel for the cell and re-reads that info whenever the model reports an
 * update. Most public members forward to the model, so they need Setup to have produced one, which
 * does not happen while the cell has no item.
 */
using System;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Events;
using Belsavel.Game.ChangeEvents;
using Belsavel.Items;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard {
	[RequireComponent(typeof(Cell))]
	[ShouldAttachWhileBuilding(false)]
	public class StorageCellBehaviour : MonoBehaviour {
		int _baseCapacity;
		IDisposable _storageModelUnsubscriber;
		StorageModel _storageModel;
		public Cell Cell { get; private set; }
		public int StorageType { get; private set; }
		public bool IsDiscardingEnabled { get { return _storageModel.IsDiscardingEnabled; } }
		public ConstructablePartList PartsForUpgrade { get { return _storageModel.PartsForUpgrade; } }
		public int BuyAllCost { get { return _storageModel.BuyAllCost; } }
		public bool NeedsParts { get { return _storageModel.NeedsParts; } }
		public bool HasUpgrade { get { return _storageModel.HasUpgrade; } }
		public int UpgradeCapacity { get { return _storageModel.UpgradeCapacity; } }
		public int CurrentStorageCount { get { return _storageModel.CurrentStorageCount; } }
		public int CurrentTotalItemCount { get {return _storageModel.CurrentTotalItemCount; } }

		void Awake() {
			Cell = gameObject.GetRequiredComponent<Cell>();
			Setup();
		}

		/// <summary>
		/// Only undoes what Setup registered; with no model, nothing was subscribed.
		/// </summary>
		void OnDestroy() {
			if (_storageModel == null) {
				return;
			}
			_storageModel.OnStorageUpdated -= OnStorageUpdated;
			_storageModelUnsubscriber.Dispose();
		}

		/// <summary>
		/// HandleSetup must run first because LoadStorageModel passes in the StorageType that
		/// HandleSetup sets.
		/// </summary>
		public void Setup() {
			HandleSetup();
			_storageModel = LoadStorageModel();
			if (_storageModel == null) {
				return;
			}
			_storageModelUnsubscriber = _storageModel.RegisterStorage();
			_storageModel.OnStorageUpdated += OnStorageUpdated;
		}

		void OnStorageUpdated() {
			HandleSetup();
		}

		protected virtual void HandleSetup() {
			if(Cell.item == null) {
				return;
			}

			var obj = Cell.item.ItemInfo;
			if (!obj.CellBoardItem.IsStorage) {
				// Non-storage items disable the component rather than removing it.
				enabled = false;
			} else {
				_baseCapacity = obj.CellBoardItem.storage.capacity;
				StorageType = obj.CellBoardItem.subCategory;
			}
		}

		protected virtual StorageModel LoadStorageModel() {
			if (Cell.item == null) {
				return null;
			}
			return new StorageModel(StorageType, Cell.CellId, Cell.item.ItemId);
		}

		/// <summary>
		/// Cells being built or under construction hold nothing. A base capacity of 0 or less
		/// returns the 1000000 ceiling, so a base capacity of 0 reports 1000000.
		/// </summary>
		public int GetCapacity() {
			if (Cell.IsBeingBuilt() || Cell.IsUnderConstruction()) {
				return 0;
			} else if (_baseCapacity > 0) {
				return _baseCapacity;
			} else {
				return BoardStorageManager.kMaxStorageCapacity;
			}
		}


		public bool DiscardItem(int itemId, int amount) {
			return _storageModel.DiscardItem( itemId, amount );
		}

		public bool BuyAllParts() {
			return _storageModel.BuyAllParts();
		}

		public bool UpgradeStorage() {
			return _storageModel.UpgradeStorage();
		}

		public int GetNumberInStorage(int itemId) {
			return _storageModel.GetNumberInStorage( itemId );
		}

		public int GetItemFromIndex(int index) {
			return _storageModel.GetItemFromIndex( index );
		}

		public string GetItemThumbnail(int itemId) {
			return _storageModel.GetItemThumbnail(itemId);
		}

		public string GetItemName(int itemId) {
			return _storageModel.GetItemName(itemId);
		}

		public string GetMoreItemThumbnail(int itemId) {
			return _storageModel.GetMoreItemThumbnail(itemId);
		}

		public string GetMoreItemName(int itemId) {
			return _storageModel.GetMoreItemName(itemId);
		}

		public int GetMoreItemId(int itemId) {
			return _storageModel.GetMoreItemId(itemId);
		}
	}
}
