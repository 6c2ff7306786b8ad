/*
 * Binds the table view to an InboxController and switches between the data and no-data panels. It
 * rebuilds whenever the gifting model signals a social change or a game context update includes
 * the "News" key. The static events are subscribed in Configure and unsubscribed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class InboxView : MonoBehaviour, IConfigurable<InboxController>
	{
		[SerializeField]
		private GameObject _dataView;
		[SerializeField]
		private GameObject _noDataView;
		[SerializeField]
		private VerticalTableView _tableView;
		[SerializeField]
		private Button _inviteButton;

		InboxController _controller;

		public InboxView()
		{
		}

        private void Awake()
        {
            // Hides the invite button when app constants disable Facebook invites.
            _inviteButton.gameObject.SetActive(!AppConstants.Instance.DisableFBInvites);
        }

        /// <summary>
        /// The events are static, so without this they would keep calling a destroyed view.
        /// </summary>
        private void OnDestroy()
        {
            FBGiftingModel.SocialChanged -= OnSocialChanged;
            GameContextController.OnGameContextUpdated -= HandleGameContextUpdated;
        }
        
		public void Configure(InboxController controller) {
			_controller = controller;
			_tableView.DataSource = _controller;
			FBGiftingModel.SocialChanged += OnSocialChanged;
			GameContextController.OnGameContextUpdated += HandleGameContextUpdated;
			this.UpdateDataViews();
		}
		
		public void OnAskForLivesButtonTapped()
		{
			_controller.ShowAskForLives();
		}
		
		public void OnSendLivesButtonTapped()
		{
			_controller.ShowSendLives();
		}
		
		public void OnInviteFriendButtonTapped()
		{
			_controller.ShowInviteFriends();
		}

		/// <summary>
		/// Clears the controller cache and the table first, so HasData rebuilds from fresh model
		/// data.
		/// </summary>
		private void OnSocialChanged() {
			_controller.Clear();
			_tableView.ClearTable();
			UpdateDataViews();
		}

		private void UpdateDataViews() {
			if (_controller.HasData()) {
				_dataView.SetActive(true);
				_noDataView.SetActive(false);
			} else {
				_dataView.SetActive(false);
				_noDataView.SetActive(true);
			}
		}
		
		/// <summary>
		/// Only updates that contain the "News" key trigger a rebuild.
		/// </summary>
		private void HandleGameContextUpdated(Dictionary<string, object> keys)
		{
		    if (keys.ContainsKey("News") == true)
		    {
		        OnSocialChanged();
		    }
		}
	}
}
