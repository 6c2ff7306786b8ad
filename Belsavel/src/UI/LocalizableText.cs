/*
 * Looks up LocalizationKey in AppStrings on Awake, in the editor as well as in play, and writes
 * the result into the FontController. While playing, it switches to the downgraded font when
 * SharedConstants requires it: either for dynamic text, which then skips the lookup, or once a
 * localized string is found.
 */
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using UnityEngine;

namespace Belsavel.UI {
	[RequireComponent(typeof(FontController))]
	[AddComponentMenu("Belsavel/Text Utils/Localizable Text")]
	[ExecuteInEditMode]
	public class LocalizableText : MonoBehaviour {

		public string LocalizationKey;
		public bool bypassLocalization = false;
		public bool dynamicTextRequiringLocalization;

		private FontController _fontController;
		string _localizedText;

		public void Awake() {
			_fontController = gameObject.GetComponent<FontController>();
			_fontController.LinkComponents();

			if (bypassLocalization) { 
				return;
			}

			if (!SharedConstants.Instance.IsAvailable()) {
				return;
			}
				
			if (Application.isPlaying) {
				if (dynamicTextRequiringLocalization) {
					if (SharedConstants.Instance.IsFontsDowngradeRequired){
						_fontController.DowngradeFont();
						return;
					}
				}
			}

			FetchLocalizedString();

			if (Application.isPlaying) {
				if (!string.IsNullOrEmpty(_localizedText)) {
					if (SharedConstants.Instance.IsFontsDowngradeRequired){
						_fontController.DowngradeFont();
					}
				}
			}

			// An empty key is still fetched above but stops here before assigning; HasValidKey is
			// stricter and also rejects one-character keys.
			if (LocalizationKey.Length == 0) {
				return;
			}

			bool success = AssignLocalizedTextOnTextComponent();
			if (!success) {
				Debug.LogWarning("Localized Text not found for Key: " + LocalizationKey, gameObject);
			}
		}

		public bool HasValidKey() {
			return LocalizationKey.Length > 1;
		}

		public void FetchLocalizedString() {
			_localizedText = null;
			_localizedText = AppStrings.Instance.StringForKey(LocalizationKey);
		}

		public bool AssignLocalizedTextOnTextComponent() {
			if (bypassLocalization) {
				return true;
			}

			// A missing string leaves the existing text in place and returns false, which Awake
			// logs as a warning.
			if (string.IsNullOrEmpty(_localizedText)) {
				return false;
			}
			_fontController.text = _localizedText;
			return true;
		}
	}
}
