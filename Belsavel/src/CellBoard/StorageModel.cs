using System;
using System.Collections.Generic;
using UnityEngine;

using GameContext = Belsavel.Core.GameContext;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core;
using Belsavel.Items;

namespace Belsavel.CellBoard {

	/// <summary>
	/// Generic Model layer for a Storage activity,
	/// this is meant to be used as a base for custom
	/// storage activity StorageModel classes.
	/// </summary>
	public class StorageModel {
		/// <summary>
		/// Null until a subclass assigns it; CurrentStorageCount, CurrentTotalItemCount and
		/// GetItemFromIndex all read it directly.
		/// </summary>
		protected List<StorageSourceItem> _storageItems;
		protected ulong _cellId;
		protected int _itemId;
		private int _storageTypeId;

		public StorageModel(int storageTypeId, ulong cellId, int itemId) {
			// Virtual call from the constructor: an override runs before the subclass's own
			// constructor body, so it must not rely on fields that body sets.
			SetupModel(storageTypeId, cellId, itemId);
		}
		
		//	A boilerplate event that is shared between all implementation of StorageModel.
		//	Note: this implementation uses Action as a shortcut to the boilerplate.
		// 	See http://msdn.microsoft.com/en-us/library/aa288859%28v=vs.71%29.aspx
		public event Action OnStorageUpdated = delegate {};
		
		// By default we use the Action as our event notification.
		protected void HandleOnStorageUpdated() {
			OnStorageUpdated();
		}

		#region Methods designed to be overwritten.
		
		public virtual ConstructablePartList PartsForUpgrade {
			get {
				return new ConstructablePartList();
			}
		}
		
		public virtual int BuyAllCost {
			get {
				return 0;
			}
		}
		
		public virtual bool NeedsParts {
			get {
				return false;
			}
		}
		
		public virtual bool HasUpgrade {
			get {
				return false;
			}
		}

		/// <summary>
		/// Fallback used when a subclass defines no upgrade limit.
		/// </summary>
		public virtual int UpgradeCapacity {
			get {
				return BoardStorageManager.kMaxStorageCapacity;
			}
		}

		public virtual bool IsDiscardingEnabled {
			get {
				return true;
			}
		}
		
		#endregion
		
		public int StorageTypeId {
			get {
				return _storageTypeId;
			}
		}

		/// <summary>
		/// Sums the stored amounts of all listed items.
		/// </summary>
		/// <value>The current storage count.</value>
		public int CurrentStorageCount {
			get {
				int count = 0;
				// Counts are looked up per item id in the shared storage, so an id listed twice is
				// counted twice.
				foreach(StorageSourceItem item in _storageItems) {
					count += GetNumberInStorage(item.itemId);
				}
				return count;
			}
		}
		
		public int StorageCapacity {
			get {
				return BoardStorageManager.Instance.GetCapacityForType(_storageTypeId);
			}
		}

		public int CurrentTotalItemCount {
			get {
				return _storageItems.Count;
			}
		}

		/// <summary>
		/// Gets the number of items in storage.
		/// </summary>
		/// <returns>The number in storage.</returns>
		/// <param name="itemId">Item identifier.</param>
		public int GetNumberInStorage(int itemId) {
			return BoardStorageManager.Instance.GetNumberInStorage(itemId);
		}
		
		public virtual string GetItemThumbnail(int itemId) {
			return string.Empty;
		}
		
		public virtual string GetItemName(int itemId) {
			return string.Empty;
		}

		public virtual string GetMoreItemThumbnail(int itemId) {
			return string.Empty;
		}
		
		public virtual string GetMoreItemName(int itemId) {
			return string.Empty;
		}
		
		public virtual int GetMoreItemId(int itemId) {
			return 0;
		}
		
		public int GetItemFromIndex(int index) {
			// Throws if index is outside 0 to CurrentTotalItemCount - 1.
			return _storageItems[index].itemId;
		}
		
		protected virtual void OnItemListChanged() {}
		
		protected virtual void OnStorageChanged() {}
		
		private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
			// Only a change to the "Items" key rebuilds the item list; other context updates are
			// ignored.
			if (updatedKeys.ContainsKey("Items")) {
				OnItemListChanged();	
			}
		}
		
		protected virtual void SetupModel(int storageTypeId, ulong cellId, int itemId) {
			_cellId = cellId;
			_itemId = itemId;
			_storageTypeId = storageTypeId;
		}
		public class StorageSourceItem {
			public int itemId;
			public int sourceItemId;
		}
			
		/// <summary>
		/// Refreshes the item list and storage state first, then subscribes. Callers must dispose
		/// the result, or the static context event keeps this model alive and keeps calling it.
		/// </summary>
		public IDisposable RegisterStorage() {
			OnItemListChanged();
			OnStorageChanged();
			
			return new StorageUnsubscriber(this);
		}
		
		/// <summary>
		/// Unsubscribes the storage bindings when needed.
		/// </summary>
		private class StorageUnsubscriber : IDisposable {
			private StorageModel _model;
			public StorageUnsubscriber(StorageModel model) {
				_model = model;
				// The same handler methods are used to subscribe and unsubscribe, so Dispose
				// removes exactly these delegates.
				GameContext.GameContextController.OnGameContextUpdated += _model.HandleOnGameContextUpdated;
				BoardStorageManager.Instance.OnStorageChanged += _model.OnStorageChanged;
			}
			public void Dispose() {
				GameContext.GameContextController.OnGameContextUpdated -= _model.HandleOnGameContextUpdated;
				BoardStorageManager.Instance.OnStorageChanged -= _model.OnStorageChanged;
			}
		}
		
		#region Generic Actions
		
		private bool CanDiscardItem(int itemId, int amount) {
			return BoardStorageManager.Instance.HasItem(itemId, amount);
		}

		public bool DiscardItem(int itemId, int amount) {
			// Fails with no side effects when the stored amount is below the requested amount.
			if (!CanDiscardItem(itemId, amount)) {
				return false;
			}
			// The change event is queued before local storage is reduced, so it carries the amount
			// that was checked.
			SendDiscardChangeEvent(itemId, amount);
			BoardStorageManager.Instance.UnstoreItem(itemId, amount);
			return true;
		}

		protected virtual void SendDiscardChangeEvent(int itemId, int amount) {
			DiscardStoredItemChangeEventMessage ev = new DiscardStoredItemChangeEventMessage(itemId, amount);
			ChangeEventController.Instance.AddChangeEvent(ev);
		}
		
		public virtual bool BuyAllParts() {return true;}
		
		public virtual bool UpgradeStorage() {return true;}
		
		#endregion
	}
}
