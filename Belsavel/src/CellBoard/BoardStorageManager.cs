/*
 * Tracks how many of each item the user holds in board storage and whether more will fit. Stored
 * counts live in SharedBoard's user items, reached through a data source whose type can be chosen
 * in the inspector. The set of storage cells on the board is kept in step with the board's add,
 * remove and initial-load events. Capacity checks resolve an item's storage type through
 * BoardStorageTypeMap, then compare that type's capacity with the summed counts of every stored
 * item of the same type. Storing and unstoring raise OnStorageChanged after the counts change.
 */
using System.Collections.Generic;
using Belsavel.Events;
using Belsavel.Core;
using Belsavel.Items;
using UnityEngine;
using System.Linq;

namespace Belsavel.CellBoard {
	public class BoardStorageManager : BoardFeature {
		public const int kMaxStorageCapacity = 1000000;

		const string kSingletonName = "BoardStorageManager";

		[TypeReferences.ClassExtends(typeof(BoardStorageDataSource), IncludeBase = true)]
		public TypeReferences.ClassTypeReference boardStorageDataSourceType;

		BoardStorageDataSource _storageDataSource;
		
		private static BoardStorageManager _instance;

		private System.Action StorageChanged = () => {};
		public event System.Action OnStorageChanged {
			add { StorageChanged += value; }
			remove { StorageChanged -= value; }
		}

		public SharedBoard Model { 
			get { return Singleton<SharedBoard>.Instance; } 
		}

		/// <summary>
		/// Finds an existing manager in the scene, or creates one on a child of a Singletons
		/// object, creating that object too if it is absent. The result is cached.
		/// </summary>
		public static BoardStorageManager Instance {
			get {
				if(_instance == null) {
					_instance = FindObjectOfType<BoardStorageManager>();
				}

				if(_instance == null) {
					// Create it!
					var container = GameObject.Find("Singletons");

					if (container == null) {
						container = new GameObject("Singletons");
					}
					var newGameObject = container.transform.AddChild(kSingletonName);
					_instance = newGameObject.AddComponent<BoardStorageManager>();
				}

				return _instance;
			}
		}

		protected override void HandleAwake () {
			// A type picked in the inspector is built by reflection, so it needs a parameterless
			// constructor and must derive from BoardStorageDataSource. Without a picked type, the
			// base class is used.
			if (boardStorageDataSourceType != null && boardStorageDataSourceType.Type != null) {
				_storageDataSource = (BoardStorageDataSource) System.Activator.CreateInstance(boardStorageDataSourceType.Type);
			} else {
				_storageDataSource = new BoardStorageDataSource();
			}

			BoardManager.OnCellAddedToBoard += CellPlacedOnBoard;
			BoardManager.OnCellRemovedFromBoard += CellRemovedFromBoard;
			BoardManager.OnInitialCellsAddedToBoard += HandleOnInitialCellsAddedToBoard;
		}

		protected override void HandleOnDestroy() {
			BoardManager.OnCellAddedToBoard -= CellPlacedOnBoard;
			BoardManager.OnCellRemovedFromBoard -= CellRemovedFromBoard;
			BoardManager.OnInitialCellsAddedToBoard -= HandleOnInitialCellsAddedToBoard;
		}

		protected override void ReloadData () {
			
		}

		protected void HandleOnInitialCellsAddedToBoard (List<Cell> cells)
		{
			// The registry is cleared before cells are re-added, so a reload does not keep cells
			// from an earlier board.
			_storageDataSource.Clear();
			foreach(Cell cell in cells) {
				CellPlacedOnBoard(cell);
			}
		}

		public void CellPlacedOnBoard(Cell cell) {
			var storageCell = cell.GetComponent<StorageCellBehaviour>();
			if (storageCell != null) {
				_storageDataSource.AddStorageCell(storageCell);
			}
		}

		public void CellRemovedFromBoard (Cell cell)
		{
			var storageCell = cell.GetComponent<StorageCellBehaviour>();
			if (storageCell != null) {
				_storageDataSource.RemoveStorageCell(storageCell);
			}
		}

		public StorageCellBehaviour GetDefaultStorageCell() {
			return _storageDataSource.GetFirstStorageCellOnBoard();
		}

		public StorageCellBehaviour GetStorageCellForType(int storageType) {
			return _storageDataSource.GetAnyCellWithStorageType(storageType);
		}
		
		/// <summary>
		/// Unknown item ids fall back to type 0, which counts as unlimited storage.
		/// </summary>
		public int GetStorageTypeForItem(int itemId) {
			var itemInfo = CellBoardItemList.Instance.LoadById(itemId);
			if (itemInfo == null) {
				return 0;
			} else {
				return BoardStorageTypeMap.Instance.StorageTypeForItem(itemInfo);
			}
		}

		/// <summary>
		/// Returns the used space for the item's whole storage type, unlike
		/// GetCurrentSpaceUsedByItem, which counts only this item.
		/// </summary>
		public int GetCurrentSpaceUsedForItem(int itemId) {
			int storageType = GetStorageTypeForItem(itemId);
			return GetCurrentSpaceUsedForType(storageType);
		}

		public int GetCurrentSpaceUsedByItem(int itemId) {
			if(!UserItems.ContainsKey(itemId)) {
				return 0;
			}
			return UserItems[itemId].count;
		}
		
		public int GetCurrentSpaceUsedForType(int storageType) {
			// Unlimited type 0 always reports zero used space.
			if (_storageDataSource.HasUnlimitedCapacityForStorageType(storageType)) {
				return 0;
			} else {
				return GetCurrentTotalItemCountForType(storageType);
			}
		}

		/// <summary>
		/// Looks up the storage type of every stored item, so the cost grows with the number of
		/// distinct stored items.
		/// </summary>
		public int GetCurrentTotalItemCountForType(int storageType) {
			int usedSpace = 0;
			foreach (var item in UserItems.Values) {
				if (GetStorageTypeForItem(item.itemId) == storageType) {
					usedSpace += item.count;
				}
			}

			return usedSpace;
		}
		
		public int GetAvailableSpaceForItem(int itemId) {
			int storageType = GetStorageTypeForItem(itemId);
			return GetAvailableSpaceForType(storageType);
		}

		public int GetCapacityForItem(int itemId) {
			int storageType = GetStorageTypeForItem(itemId);
			return GetCapacityForType(storageType);
		}

		public int GetCapacityForType(int storageType) {
			return _storageDataSource.GetCapacityForStorageType(storageType);
		}

		int GetAvailableSpaceForType(int storageType) {
			int totalCapacity = _storageDataSource.GetCapacityForStorageType(storageType);
			// Clamped at zero in case stored counts exceed capacity, such as when no cell of that
			// type remains and capacity drops to 0. Capacity 50 with 47 used gives 3.
			return Mathf.Max(totalCapacity - GetCurrentSpaceUsedForType(storageType), 0);
		}
		
		public bool HasItem(int itemId) {
			return HasItem(itemId, 1);
		}

		public bool HasItem(int itemId, int quantity) {
			if (!UserItems.ContainsKey(itemId)) {
				return false;
			}
			return UserItems[itemId].count >= quantity;
		}
		
		/// <summary>
		/// With checkStorageCapacity false, the item is added regardless of space. Otherwise, with
		/// 3 slots free, storing 5 fails and nothing changes. A new entry is created with the
		/// quantity, or the existing count is raised.
		/// </summary>
		public bool StoreBoardItem(int itemId, int quantity, bool checkStorageCapacity = true) {
			if (checkStorageCapacity) {
				int availableSpace = GetAvailableSpaceForItem(itemId);
				if (availableSpace < quantity) {
					return false;
				}
				if (!CanStoreBoardItem(itemId, quantity)) {
					return false;
				}
			}

			UserItemMessage userItemMessage;
			UserItems.TryGetValue(itemId, out userItemMessage);
			if (userItemMessage == null) {
				userItemMessage = new UserItemMessage(itemId, quantity);
				UserItems[itemId] = userItemMessage;
			} else {
				userItemMessage.count += quantity;
			}

			StorageChanged();

			return true;
		}

		public bool StoreBoardItem(int itemId) {
			return StoreBoardItem(itemId, 1);
		}

		public bool CanStoreBoardItem(int itemId, int quantity) {
			return true;
		}

		/// <summary>
		/// Fails without change if fewer than quantity are held. An entry whose count reaches zero
		/// is removed, so UserItems lists only items actually held; holding 2 and unstoring 2
		/// removes the entry.
		/// </summary>
		public bool UnstoreItem(int itemId, int quantity) {
			if (!HasItem(itemId, quantity)) {
				return false;
			}

			var userItemMessage = UserItems[itemId];
			userItemMessage.count -= quantity;

			if (userItemMessage.count <= 0) {
				UserItems.Remove(itemId);
			}

			StorageChanged();

			return true;
		}

		public bool UnstoreItem(int itemId) {
			return UnstoreItem(itemId, 1);
		}
			
		public int GetNumberInStorage(int itemId) {
			if(!HasItem(itemId)) {
				return 0;
			}
			var userItemMessage = UserItems[itemId];
			return userItemMessage.count;
		}

		/// <summary>
		/// Reads through the data source on every access, so it reflects the current SharedBoard
		/// data.
		/// </summary>
		public Dictionary<int, UserItemMessage> UserItems {
			get {
				return _storageDataSource.StoredUserItems;
			}
		}

		/// <summary>
		/// Returns item ids in dictionary enumeration order.
		/// </summary>
		public List<int> GetItemsFromStorageType(int storageType) {
			var itemsFromStorageType = new List<int>();
			foreach (var userItem in UserItems) {
				if (GetStorageTypeForItem(userItem.Value.itemId) == storageType) {
					itemsFromStorageType.Add(userItem.Value.itemId);
				}
			}
			return itemsFromStorageType;
		}
	}
}
