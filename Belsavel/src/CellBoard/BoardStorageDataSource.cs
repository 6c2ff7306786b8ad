/*
 * Keeps the board's storage cells grouped by storage type and reads stored item counts from the
 * shared board model. Storage type 0 is treated as unlimited. For any other type, capacity comes
 * from whichever registered cell of that type is enumerated first, or 0 when none is on the board.
 * BoardStorageManager can substitute a subclass that overrides the virtual members.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Belsavel.CellBoard {
	public class BoardStorageDataSource {
		Dictionary<int, HashSet<StorageCellBehaviour>> _storageCellsOnBoard;

		public BoardStorageDataSource() {
			_storageCellsOnBoard = new Dictionary<int, HashSet<StorageCellBehaviour>>();
		}

		public virtual int GetCapacityForStorageType(int storageType) {
			if (HasUnlimitedCapacityForStorageType(storageType)) {
				return BoardStorageManager.kMaxStorageCapacity;
			}
			StorageCellBehaviour cellTypeCellBehaviour = GetAnyCellWithStorageType(storageType);
			if (cellTypeCellBehaviour == null) {
				return 0;
			}
			return cellTypeCellBehaviour.GetCapacity();
		}

		public bool HasUnlimitedCapacityForStorageType(int storageType) {
			return storageType == 0;
		}
		
		/// <summary>
		/// Uses whichever storage type the dictionary enumerates first. Enumerable.First throws
		/// when no storage cell is registered.
		/// </summary>
		public StorageCellBehaviour GetFirstStorageCellOnBoard() {
			int storageType = _storageCellsOnBoard.Keys.First();
			return _storageCellsOnBoard[storageType].First();
		}

		public StorageCellBehaviour GetAnyCellWithStorageType(int storageType) {
			if (!_storageCellsOnBoard.ContainsKey(storageType)) {
				return null;
			}

			return _storageCellsOnBoard[storageType].First();
		}

		public void Clear() {
			_storageCellsOnBoard.Clear();
		}

		public void AddStorageCell(StorageCellBehaviour storageCell) {
			if(!_storageCellsOnBoard.ContainsKey(storageCell.StorageType)) {
				_storageCellsOnBoard[storageCell.StorageType] = new HashSet<StorageCellBehaviour>();
			}

			_storageCellsOnBoard[storageCell.StorageType].Add(storageCell);
		}

		public void RemoveStorageCell(StorageCellBehaviour storageCell) {
			int storageType = storageCell.StorageType;

			if (!_storageCellsOnBoard.ContainsKey(storageType)) {
				return;
			}

			_storageCellsOnBoard[storageType].Remove(storageCell);

			// Empty sets are removed so that a present key always has at least one cell, which the
			// First call in GetAnyCellWithStorageType relies on.
			if(_storageCellsOnBoard[storageType].Count == 0) {
				_storageCellsOnBoard.Remove(storageType);
			}
		}

		/// <summary>
		/// Returns the model's own dictionary, so callers that add or remove entries change
		/// SharedBoard's user items directly. When the model has no user items, a new empty
		/// dictionary is returned instead.
		/// </summary>
		public virtual Dictionary<int, UserItemMessage> StoredUserItems { 
			get {
				if (Singleton<SharedBoard>.Instance.UserItems == null) {
					return new Dictionary<int, UserItemMessage>();
				} else {
					return Singleton<SharedBoard>.Instance.UserItems.data;
				}
			}
		}
	}
}
