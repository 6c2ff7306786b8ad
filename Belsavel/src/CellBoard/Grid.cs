using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard {
	/// <summary>
	/// GridPosition is the slot index of the object's origin corner and Size its footprint in
	/// slots.
	/// </summary>
	public interface IGridObject {
		IntVector2 GridPosition { get; }  
		IntVector2 Size { get; }
	}
	
	/// <summary>
	/// Grid is the model of a grid on the board.
	/// </summary>
	/// <remarks>
	/// The Grid is a rectangle like this
	/// 
	/// 			]		
	///  _________|
	///  
	/// This translate into a grid like:
	/// 
	/// o = grid slot.
	/// 
	/// [0,0] [0,1] ..
	/// o     o   
	/// o     o
	/// o     o
	/// 
	/// </remarks>
	public class Grid : MonoBehaviour {
		public Rect bounds;

		private GameObject _view;
		/// <summary>
		/// Indexed [z, x]: the first dimension runs along z, the second along x.
		/// </summary>
		private GridSlot[,] _slots;
		/// <summary>
		/// Records which slots each object holds, so removal clears exactly those slots.
		/// </summary>
		private Dictionary<IGridObject, List<GridSlot>> _objectsOnGrid;
		
		public float SlotSize {
			get { return 1.0f; }
		}
		
		/// <summary>
		/// Destroys any previous view and replaces the slot array and placement records.
		/// </summary>
		public void SetupWithBoundingRect (Rect boundingRect) {
			bounds = boundingRect;
			
			if (_view != null) {
				Destroy(_view);
			}
			
			_view = TransformExtensions.AddChild(transform, "Grid", new Vector3(0, 0.02f, 0));

			// Width gives the count along x and height the count along z; a 4.6 by 3 rect yields 5
			// by 3 slots.
			int sizeX = Mathf.RoundToInt(bounds.width);
			int sizeZ = Mathf.RoundToInt(bounds.height);
			
			// Create the grid
			_slots = new GridSlot[sizeZ, sizeX];
			_objectsOnGrid = new Dictionary<IGridObject, List<GridSlot>>();
			
			// Construct all slots
			for (int z = 0; z < sizeZ; z++) {
				for (int x = 0; x < sizeX; x++) {
					// create slot and add to grid of slots
					Vector3 position = new Vector3(x, 0, z);
					// Slot (x, z) sits at local position (x, 0, z), one unit apart, matching
					// SlotSize.
					GameObject slotGameObject = TransformExtensions.AddChild(_view.transform, string.Format("GridSlot x:{0} z:{1}", position.x, position.z), position);
					_slots[z,x] = slotGameObject.AddComponent<GridSlot>();
				}
			}
			
		}
		
		/// <summary>
		/// Keeps existing slots whose indices fit the old array and creates only the rest. Bounds
		/// is replaced after the copy, while NumSlotsX and NumSlotsZ still report the old size.
		/// </summary>
		public void ExpandWithBoundingRect (Rect boundingRect) {
			int sizeX = Mathf.RoundToInt(boundingRect.width);
			int sizeZ = Mathf.RoundToInt(boundingRect.height);
			
			// Create the grid
			GridSlot[,] newSlots = new GridSlot[sizeZ, sizeX];

			// Construct all slots
			for (int z = 0; z < sizeZ; z++) {
				// x is advanced inside both branches of the body.
				for (int x = 0; x < sizeX;) {
					
					if (x < NumSlotsX && z < NumSlotsZ) {
						newSlots[z,x] = _slots[z,x];
						x++;
						continue;
					}
					
					// create slot and add to grid of slots
					Vector3 position = new Vector3(x, 0, z);
					GameObject slotGameObject = TransformExtensions.AddChild(_view.transform, string.Format("GridSlot x:{0} z:{1}", position.x, position.z), position);
					newSlots[z,x] = slotGameObject.AddComponent<GridSlot>();
					
					x++;
				}
			}
			
			_slots = newSlots;
			bounds = boundingRect;
		}
		
		/// <summary>
		/// Returns 0 before setup.
		/// </summary>
		private int NumSlotsX {
			get {
				if (_slots == null) {
					return 0;
				}
				return _slots.GetLength(1);
			}
		}
		
		private int NumSlotsZ {
			get {
				if (_slots == null) {
					return 0;
				}
				return _slots.GetLength(0);
			}
		}
		
		/// <summary>
		/// Calls the grid to let it know that an object has been placed. The grid will allocate the correct GridSlot for the object. 
		/// </summary>
		/// <param name="gridObject">Grid object.</param>
		public void ObjectPlacedOnGrid(IGridObject gridObject) {
			// Clears the object's previous slots first, so re-placing after a move leaves no stale
			// occupancy.
			ObjectRemovedFromGrid(gridObject);
			
			var slotsOccupiedByObject = GetSlotsOccupiedByObject(gridObject);
			// Off-grid slots are left out, so an object partly outside the grid records only the
			// slots inside.
			_objectsOnGrid[gridObject] = slotsOccupiedByObject;
			
			foreach(var slot in slotsOccupiedByObject) {
				slot.objectInSlot = gridObject;
			}
		}
		
		/// <summary>
		/// An object that was never placed is ignored. The slots are cleared but the dictionary
		/// entry remains until the next placement overwrites it.
		/// </summary>
		public void ObjectRemovedFromGrid(IGridObject gridObject) {
			if (_objectsOnGrid.ContainsKey(gridObject)) {
				foreach(var slot in _objectsOnGrid[gridObject]) {
					if (slot.objectInSlot == gridObject) {
						slot.objectInSlot = null;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns Vector3.zero when the origin lies outside the grid.
		/// </summary>
		public Vector3 GetObjectPositionInGrid(IGridObject gridObject) {
			GridSlot slot = GetSlotAtPosition(gridObject.GridPosition);
			if (slot == null) {
				return Vector3.zero;
			}
			return slot.transform.position;
		}
		
		/// <summary>
		/// gridPosition.y addresses the z axis. Out-of-range indices return null instead of
		/// throwing.
		/// </summary>
		private GridSlot GetSlotAtPosition(IntVector2 gridPosition) {
			if (gridPosition.y < 0 || gridPosition.y >= NumSlotsZ) {
				return null;
			}
			
			if (gridPosition.x < 0 || gridPosition.x >= NumSlotsX) {
				return null;
			}
			
			return _slots[gridPosition.y, gridPosition.x];
		}

		/// <summary>
		/// Gets the slots occupied by the object. Does not check/validate that the placement is valid.
		/// </summary>
		/// <returns>List of slots occupied, ordered left to right, top to bottom.</returns>
		public List<GridSlot> GetSlotsOccupiedByObject(IGridObject gridObject) {
			List<GridSlot> slotsOccupied = new List<GridSlot>();
			
			IntVector2 originPosition = gridObject.GridPosition;
			for (int j = 0; j < gridObject.Size.y; j++) {
				for (int i = 0; i < gridObject.Size.x; i++) {
					// Walks Size.x steps along Right for each of Size.y steps along Up from the
					// origin.
					IntVector2 slotPosition = originPosition + j * IntVector2.Up + i * IntVector2.Right;
					GridSlot slot = GetSlotAtPosition(slotPosition);
					if (slot != null) {
						slotsOccupied.Add(slot);
					}
				}
			}
			
			return slotsOccupied;
		}
		
		/// <summary>
		/// Determines whether this instance is current grid valid for the object's placement.
		/// </summary>
		/// <returns><c>true</c> if this instance is placement valid the specified gridObject; otherwise, <c>false</c>.</returns>
		/// <param name="gridObject">Grid object.</param>
		public virtual bool IsObjectPlacementValid(IGridObject gridObject) {
			List<GridSlot> slotsOccupied = GetSlotsOccupiedByObject(gridObject);
				
			// if the object is too big for the grid, it is not valid
			if (slotsOccupied.Count != gridObject.Size.x * gridObject.Size.y) {
				return false;
			}
			
			// if the placement occupies slots belonging to other items, it is not valid
			foreach (var slot in slotsOccupied) {
				// Slots held by this same object count as free, so it can be checked against its
				// own current spot while moving.
				if (slot.ContainsObject && slot.objectInSlot != gridObject) {
					return false;
				}
			}
			return true;
		}
	}
}
