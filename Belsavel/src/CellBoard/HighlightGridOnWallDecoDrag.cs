/*
 * Reuses the highlighting of HighlightGridOnCellDrag for wall decorations. The base Awake and
 * OnDestroy call these overrides, so the handlers listen only to WallDecoEventManager events and
 * never to cell events. If the grid is a WallDecoGrid, its placement rule picks the color.
 */
using UnityEngine;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Same as HighlightGridOnCellDrag but for the wall decorations grid
	/// </summary>
	[RequireComponent(typeof(Grid))]
	public class HighlightGridOnWallDecoDrag : HighlightGridOnCellDrag {

		protected override void AttachEvents() {
			WallDecoEventManager.OnWallDecoDragUpdated += HandleDragUpdated;
			WallDecoEventManager.OnWallDecoRotated += HandleRotationUpdated;
			WallDecoEventManager.OnDidEnterWallDecoEditMode += HandleOnDidEnterEditMode;
			WallDecoEventManager.OnDidLeaveWallDecoEditMode += HandleOnDidLeaveEditMode;
		}
		
		/// <summary>
		/// These lines mirror AttachEvents exactly so that every handler is removed on destroy.
		/// </summary>
		protected override void DetachEvents() {
			WallDecoEventManager.OnWallDecoDragUpdated -= HandleDragUpdated;
			WallDecoEventManager.OnWallDecoRotated -= HandleRotationUpdated;
			WallDecoEventManager.OnDidEnterWallDecoEditMode -= HandleOnDidEnterEditMode;
			WallDecoEventManager.OnDidLeaveWallDecoEditMode -= HandleOnDidLeaveEditMode;
		}
	}
}
