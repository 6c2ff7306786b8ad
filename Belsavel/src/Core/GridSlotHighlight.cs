using UnityEngine;

namespace Belsavel.Core {
	/// <summary>
	/// Grid slot highlight. Will change the color of tinting SpriteRenderer when asked to.
	/// </summary>
	public class GridSlotHighlight : MonoBehaviour {

		public SpriteRenderer frame;
		public SpriteRenderer body;

		private void Awake() {
			if (frame == null || body == null) {
				return;
			}
		}
		
		/// <summary>
		/// Reached by name through BroadcastMessage. The frame is always yellow; only the body
		/// takes the given color.
		/// </summary>
		private void HighlightSlot(Color color) {
			frame.color = Color.yellow;
			body.color = color;

			body.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Hides the body instead of recoloring it.
		/// </summary>
		private void UnhighlightSlot() {
			frame.color = Color.white;
			body.gameObject.SetActive(false);
		}

	}
}
