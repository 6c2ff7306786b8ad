using System;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard {
	/// <summary>
	/// Selection disabler. Useful for temporarily disabling selection in a view.
	/// </summary>
	public class SelectionDisabler : IDisposable {
		ISelectionMode _mode;

		public SelectionDisabler(ISelectionMode mode) {
			_mode = mode;
			SetSelectionActive(false);
		}
		
		private void SetSelectionActive(bool active) {
			SelectionManager.Instance.enabled = active;
			// default behaviors for when selection is not active
			TappableObject.tapEventPrefix = String.Empty;
			
			// The prefix is reset first and carries the mode name only while selection is off.
			if (!active) {
				TappableObject.tapEventPrefix = _mode.SelectionMode;
			}
		}

		/// <summary>
		/// Turns selection back on and clears the prefix.
		/// </summary>
		public void Dispose() {
			SetSelectionActive(true);
		}
	}
}
