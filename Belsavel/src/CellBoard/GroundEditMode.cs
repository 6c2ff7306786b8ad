/*
 * A game mode for switching ground tiles: entering clears the selection, and each transition
 * raises a static event.
 */
using System;
using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Ground edit mode. Ground can be switched while in this mode.
	/// </summary>
	public class GroundEditMode : GameMode {	

		/// <summary>
		/// GroundBlock reads this shared value on every tap, so set it before the user taps a tile.
		/// </summary>
		public static int tileId = 0;
		private static int SelectedGroundTileId = 0;

		public static event Action OnGroundEditModeEntered = delegate {};
		public static event Action OnGroundEditModeWillLeave = delegate {};
		public static event Action OnGroundEditModeDidLeave = delegate {};
		
		public override void DidEnterGameMode() {
			SelectionManager.Instance.SelectObject(null);
			OnGroundEditModeEntered();
		}

		public override void WillLeaveGameMode() {
			OnGroundEditModeWillLeave();
		}

		public override void DidLeaveGameMode() {
			OnGroundEditModeDidLeave();
		}
	}
}
