/*
 * Colors the grid slots under an object while it is edited. On entering edit mode, on each drag
 * update and on each rotation, it recomputes the object's footprint from Grid. It paints those
 * slots green when placement is valid and red otherwise, then unhighlights slots that were lit but
 * are no longer covered. Leaving edit mode clears every lit slot. Colors are applied by
 * broadcasting "HighlightSlot" and "UnhighlightSlot" to each slot's GameObject and its children.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsavel.CellBoard;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Highlights the grid when the user is dragging the cell or rotating it.
	/// </summary>
	[RequireComponent(typeof(Grid))]
	public class HighlightGridOnCellDrag : MonoBehaviour {

		private HashSet<GridSlot> _highlightedSlots;

		protected Grid _grid;
		
		void Awake() {
			AttachEvents();
			_grid = gameObject.GetComponent<Grid>();
			_highlightedSlots = new HashSet<GridSlot>();
		}
		
		void OnDestroy() {
			DetachEvents();
		}

		/// <summary>
		/// Virtual so a subclass can wire the same handlers to a different event source.
		/// </summary>
		protected virtual void AttachEvents() {
			CellEventManager.OnCellDragUpdated += HandleDragUpdated;
			CellEventManager.OnCellRotated += HandleRotationUpdated;
			CellEventManager.OnDidEnterCellEditMode += HandleOnDidEnterEditMode;
			CellEventManager.OnDidLeaveCellEditMode += HandleOnDidLeaveEditMode;
		}
		
		protected virtual void DetachEvents() {
			CellEventManager.OnCellDragUpdated -= HandleDragUpdated;
			CellEventManager.OnCellRotated -= HandleRotationUpdated;
			CellEventManager.OnDidEnterCellEditMode -= HandleOnDidEnterEditMode;
			CellEventManager.OnDidLeaveCellEditMode -= HandleOnDidLeaveEditMode;
		}
		
		protected void HandleRotationUpdated(IGridObject gridObject, Quaternion rotation) {
			HighlightGridSlot(gridObject);
		}

		protected void HandleDragUpdated (IGridObject gridObject, Vector3 position) {
			HighlightGridSlot(gridObject);
		}
		
		protected void HandleOnDidEnterEditMode(IGridObject gridObject) {
			HighlightGridSlot(gridObject);
		}
		
		protected void HandleOnDidLeaveEditMode(IGridObject gridObject) {
			foreach(var slot in _highlightedSlots) {
				UnhighlightSlot(slot);
			}
			_highlightedSlots.Clear();
		}
		
		protected void HighlightGridSlot(IGridObject gridObject) {
			var slotsOccupiedByObject = _grid.GetSlotsOccupiedByObject(gridObject);
			bool validPlacement = _grid.IsObjectPlacementValid(gridObject);
			
			// The previous set is copied, and each slot still covered is removed from the copy.
			// For example, moving a two-slot object one step right from {A,B} to {B,C}
			// unhighlights only A.
			HashSet<GridSlot> slotsToUnhighlight = new HashSet<GridSlot>(_highlightedSlots);
			_highlightedSlots.Clear();

			Color color = Color.green;
			if (!validPlacement) {
				color = Color.red;
			}
			
			foreach (var slot in slotsOccupiedByObject) {
				HighlightSlot(slot, color);
				slotsToUnhighlight.Remove(slot);
			}
			
			foreach (var slot in slotsToUnhighlight) {
				UnhighlightSlot(slot);
			}
		}
		
		protected void HighlightSlot(GridSlot slot, Color color) {
			_highlightedSlots.Add(slot);
			slot.gameObject.BroadcastMessage("HighlightSlot", color, SendMessageOptions.DontRequireReceiver);
		}
		
		protected void UnhighlightSlot(GridSlot slot) {
			slot.gameObject.BroadcastMessage("UnhighlightSlot", SendMessageOptions.DontRequireReceiver);
		}
	}
}
