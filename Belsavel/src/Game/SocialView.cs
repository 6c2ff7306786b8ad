using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The social friend picker (send or ask for lives): the friends table, "select all", send and
	/// invite buttons.
	/// </summary>
	public class SocialView : MonoBehaviour, IConfigurable<SocialController>
	{
		[SerializeField]
		private VerticalTableView _tableView;
		[SerializeField]
		private Toggle _selectAllToggle;
		[SerializeField]
		private Button _sendButton;
		[SerializeField]
		private Button _inviteButton;

		private SocialController _controller;

		void Start()
		{
			_selectAllToggle.onValueChanged.AddListener(OnSelectAllToggled);
			_sendButton.onClick.AddListener(OnSendButtonTapped);
			_inviteButton.onClick.AddListener(OnInviteButtonTapped);
		}

		public void Configure(SocialController controller)
		{
			_controller = controller;
			_tableView.DataSource = controller;
		}

		/// <summary>
		/// Sets "select all" without reporting a tap.
		/// </summary>
		public void ToggleSelectAll(bool isOn)
		{
			_selectAllToggle.SetIsOn(isOn);
		}

		public void OnSelectAllToggled(bool isOn)
		{
			if (_selectAllToggle.WasTouched())
			{
				_controller.SelectAllTapped(_tableView.GetComponentsInChildren<SocialRowView>(), isOn);
			}
		}

		public void OnSendButtonTapped()
		{
			_controller.SendButtonTapped();
		}

		public void OnInviteButtonTapped()
		{
			_controller.InviteButtonTapped();
		}
	}
}
