/*
 * Entering the mode clears the current selection and holds a SelectionDisabler until the mode is
 * left. Static events fire on entry, before leaving and after leaving.
 */
using System;
using UnityEngine;
using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard {
	
	/// <summary>
	/// Board design mode. Boards can be modified while in this mode.
	/// </summary>
	public class BoardDesignMode : GameMode, ISelectionMode {

		protected SelectionDisabler _selectionDisabler;

		public static event Action OnBoardDesignModeEntered = delegate {};
		public static event Action OnBoardDesignModeDidLeave = delegate {};
		public static event Action OnBoardDesignModeWillLeave = delegate {};
		
		/// <summary>
		/// SelectionDisabler copies this string into TappableObject.tapEventPrefix while the mode
		/// is active.
		/// </summary>
		public virtual string SelectionMode { get { return "BoardDesignMode"; } }
		
		public override void DidEnterGameMode() {
			SelectionManager.Instance.Deselect();
			// DidLeaveGameMode disposes this disabler, so DidEnterGameMode must run first.
			_selectionDisabler = new SelectionDisabler(this);
			OnBoardDesignModeEntered();
		}
		
		public override void WillLeaveGameMode() {
			OnBoardDesignModeWillLeave();
		}

		public override void DidLeaveGameMode() {
			_selectionDisabler.Dispose();
			OnBoardDesignModeDidLeave();
		}
	}
}
