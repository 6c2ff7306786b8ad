/*
 * Lets Toggle listeners tell code changes from user taps: SetIsOn clears the shared flag while it
 * assigns isOn.
 */
using UnityEngine.UI;

namespace Belsavel.UI {

	public static class ToggleExtensions {

		private static bool wasTouched = true;

		public static void SetIsOn(this Toggle toggle, bool isOn) {
			wasTouched = false;
			toggle.isOn = isOn;
			wasTouched = true;
		}

		public static bool WasTouched(this Toggle toggle) {
			return wasTouched;
		}
	}
}
