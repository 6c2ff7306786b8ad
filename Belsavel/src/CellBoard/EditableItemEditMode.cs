using System;
using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Cell edit mode. Useful for when editing placed objects like buildings have side-effects after they're done.
	/// </summary>
	public class EditableItemEditMode : GameMode {

		public static event Action OnCellEditModeEntered = delegate {};
		public static event Action OnCellEditModeWillLeave = delegate {};
		public static event Action OnCellEditModeDidLeave = delegate {};
		
		public override void DidEnterGameMode() {
			// Clears any selection before listeners are told the mode was entered. Unlike
			// BoardDesignMode, this mode does not disable selection.
			SelectionManager.Instance.SelectObject(null);
			
			OnCellEditModeEntered();
		}

		public override void WillLeaveGameMode() {
			OnCellEditModeWillLeave();
		}

		public override void DidLeaveGameMode() {
			OnCellEditModeDidLeave();
		}
	}
}
