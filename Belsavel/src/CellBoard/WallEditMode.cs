using System;
using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard {

	/// <summary>
	/// Wall edit mode. Wall decorations can be modified while in this mode.
	/// </summary>
	/// <remarks>
	/// Assumption. You cannot edit wall and floor at the same time, i.e. there can only be one grid active.
	/// </remarks>
	public class WallEditMode : GameMode {
		/// <summary>
		/// Public and static, so one value is shared by every instance of this mode.
		/// </summary>
		public static int tileId = 0;
		private static int SelectedWallTileId = 0;

		public static event Action OnWallEditModeEntered = delegate {};
		public static event Action OnWallEditModeWillLeave = delegate {};
		public static event Action OnWallEditModeDidLeave = delegate {};
		
		public override void DidEnterGameMode() {
			// Clearing the selection first means listeners of OnWallEditModeEntered start with
			// nothing selected.
			SelectionManager.Instance.SelectObject(null);
			OnWallEditModeEntered();
		}

		public override void WillLeaveGameMode() {
			OnWallEditModeWillLeave();
		}

		public override void DidLeaveGameMode() {
			OnWallEditModeDidLeave();
		}
	}
}
