using Belsavel.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI {

	[RequireComponent(typeof(ScrollRect))]
	public class ScrollSpatialHandler : MonoBehaviour, ICollectionSpatialHandler {		
		private ScrollRect _scrollRect;

		private void Awake() {
			_scrollRect = gameObject.GetRequiredComponent<ScrollRect>();
		}
			
		public void MoveToIndex(int index, bool animated = false) {
			float horizontalPosition = 0.0f;
			float verticalPosition = 0.0f;

			RectTransform content = _scrollRect.content;
			if ( content != null ) {
				if ( index >= 0 && index < content.childCount ) {
					RectTransform elementTransform = content.GetChild(index) as RectTransform;
					RectTransform containerRectTransform = transform as RectTransform;
					if ( elementTransform != null && content != null && containerRectTransform != null ) {
						Vector2 elementOffsetMin = elementTransform.offsetMin;
						// Normalized position is the element's offset over the scrollable range
						// (content size minus viewport size). Example: offset 200, content 1000,
						// viewport 600 gives 0.5. When content fits the viewport the divisor is
						// zero or negative, and the result is pinned below.
						horizontalPosition = elementOffsetMin.x / (content.rect.width - containerRectTransform.rect.width);
						if ( float.IsNaN(horizontalPosition) ) {
							horizontalPosition = 0.0f;
						}
						// Vertical normalized position runs from 1 at the top to 0 at the bottom,
						// so the downward offset is flipped.
						verticalPosition = 1.0f - ( -elementTransform.offsetMax.y / (content.rect.height - containerRectTransform.rect.height) );
						if ( float.IsNaN(verticalPosition) ) {
							verticalPosition = 1.0f;
						}
					}
				}
			}
			// An out-of-range index or missing content falls through with both positions at 0.
			_scrollRect.horizontalNormalizedPosition = Mathf.Clamp(horizontalPosition, 0.0f, 1.0f);
			_scrollRect.verticalNormalizedPosition = Mathf.Clamp(verticalPosition, 0.0f, 1.0f);
		}
	}

}
