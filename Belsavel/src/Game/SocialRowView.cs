using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// One friend row of the social friend picker: picture, name and a checkbox.
	/// </summary>
	public class SocialRowView : MonoBehaviour, IConfigurable<SocialRowController>
	{
		[SerializeField]
		private Image _image;
		[SerializeField]
		private FontController _nameText;
		[SerializeField]
		private Toggle _checkbox;

		private SocialRowController _controller;

		void Start()
		{
			_checkbox.onValueChanged.AddListener(OnCheckboxToggled);
		}

		public void Configure(SocialRowController controller)
		{
			_controller = controller;
			_nameText.text = controller.profile.Fullname;
			// The picture downloads in a coroutine on this row.
			StartCoroutine(FacebookHelper.Instance.DownloadProfileImageForFbuid(controller.profile.Fbuid, FacebookImageSizeConstants.kFacebookImageSizeLarge, _image));
		}

		/// <summary>
		/// Sets the checkbox without reporting a selection.
		/// </summary>
		public void ToggleCheckbox(bool isOn)
		{
			_checkbox.SetIsOn(isOn);
		}

		public void OnCheckboxToggled(bool isOn)
		{
			if (_checkbox.WasTouched() && _controller != null)
			{
				_controller.RowSelected(isOn);
			}
		}
	}
}
