using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI
{
	/// <summary>
	/// A label: its text is the Text component on the same object, linked by LinkComponents (or at
	/// the first use). DowngradeFont marks the label for the plain fallback font, used for languages
	/// that the styled font cannot draw (SharedConstants.IsFontsDowngradeRequired).
	/// </summary>
	public class FontController : MonoBehaviour
	{
		Text _text;

		public bool IsFontDowngraded { get; private set; }

		public string text
		{
			get
			{
				LinkComponents();
				return _text != null ? _text.text : null;
			}
			set
			{
				LinkComponents();
				if (_text != null)
				{
					_text.text = value;
				}
			}
		}

		public void LinkComponents()
		{
			if (_text == null)
			{
				_text = GetComponent<Text>();
			}
		}

		public void DowngradeFont()
		{
			IsFontDowngraded = true;
		}
	}
}
