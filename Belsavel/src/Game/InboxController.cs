/*
 * Builds the inbox list from the gifting model's received life requests and accept-and-resend
 * gifts, sorted newest first, and serves it to a table view as its data source. Present polls news
 * and group data when they are stale, then queues ShowView. ShowView creates the dialog,
 * configures InboxView with this controller, and subscribes to view events and orientation
 * changes. Rows are built lazily and cached in _data until Clear. A rotation makes the dialog hide
 * without animation, and OnViewDismiss then re-presents it so the prefab for the new orientation
 * is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Energy;
using Belsavel.Social;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class InboxController : ITableViewDataSource, IViewEventSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
	{
		/// <summary>
		/// Wraps either a request or a gift; isRequest selects which message field every property
		/// reads, so only that one field needs to be set.
		/// </summary>
		private class InboxRowData : IComparable<InboxRowData> {
			public bool isRequest;
			public ReceivedRequestMessage requestMessage;
			public GiftMessage giftMessage;
			
			private string _name;
			
			public InboxRowData()
			{
			}
	        
			public int ReceivedTime {
				get {
					return isRequest == true ? requestMessage.receivedTime : giftMessage.receivedTime;
				}
			}

			public string Fbuid {
				get {
					return isRequest == true ? requestMessage.senderFbuid : giftMessage.senderFbuid;
				}
			}

			public string ProfileId {
				get {
					return isRequest == true ? requestMessage.senderProfileId : giftMessage.senderProfileId;
				}
			}
			
			
			/// <summary>
			/// Orders by descending receivedTime so List.Sort puts the newest first; with times 200
			/// and 100, the 200 row compares as -1 and sorts ahead.
			/// </summary>
			public int CompareTo(InboxRowData obj)
			{
				if (ReceivedTime > obj.ReceivedTime) {
					return -1;
				} else if (ReceivedTime < obj.ReceivedTime) {
					return 1;
				} else {
					return 0;
				}
			}
			
			
			/// <summary>
			/// Resolves the name lazily and caches it in _name. It tries the request sender name,
			/// or for gifts the FB name and then the plain sender name, then the friend list by
			/// fbuid and then by profile id. An empty result is not cached, so each later read
			/// repeats the lookups.
			/// </summary>
			public string Name {
				get {
					if (string.IsNullOrEmpty(_name)) {
						if (isRequest) {
							_name = requestMessage.senderName;
						} else {
							_name = giftMessage.senderFBName;
							
							if (string.IsNullOrEmpty(_name)) {
								_name = giftMessage.senderName;
							}
						}
						
						if (string.IsNullOrEmpty(_name))
						{
							// We don't have fbName - try to retrieve it
							var friend = FacebookFriendsPlayingGame.Instance.FriendForFbuid(this.Fbuid);
							if (friend != null)
							{
								_name = friend.fbName;
							}
						}
						
						if (string.IsNullOrEmpty(_name))
						{
							// We don't have fbName - try to retrieve it
							var friend = FacebookFriendsPlayingGame.Instance.FriendForProfileId(this.ProfileId);
							if (friend != null)
							{
								_name = friend.fbName;
							}
						}
					}
					return _name;
				}
			}
		}

		/// <summary>
		/// Static so the throttling holds across controller instances; values are Time.time
		/// seconds. Starting at 0, no poll happens until Time.time exceeds the interval.
		/// </summary>
		private static float lastPollNewsTime = 0;
		private static float lastPollGroupDataTime = 0;

		/// <summary>
		/// Set when the orientation changes while the dialog is shown; OnViewDismiss reads it to
		/// re-present the dialog.
		/// </summary>
		private bool _isRotating = false;
		private Dialog _dialog = null;

		private List<InboxRowData> _data;
		/// <summary>
		/// Caps the rows reported to the table; left at 0, no rows are shown.
		/// </summary>
		public int maxRowsToDisplay;
		
		public InboxController()
		{
		}
		
		/// <summary>
		/// Built on first read and kept until Clear sets it to null. Reading Name here both fills
		/// each row's name cache and drops rows whose name resolves empty.
		/// </summary>
		private List<InboxRowData> _Data {
			get {
				if (_data == null) {
					_data = new List<InboxRowData>();
					
					List<ReceivedRequestMessage> requestedEntries = FBGiftingModel.Instance.RequestEntries();
					foreach (ReceivedRequestMessage message in requestedEntries) {
						InboxRowData rowData = new InboxRowData();
						rowData.isRequest = true;
						rowData.requestMessage = message;

						if (string.IsNullOrEmpty(rowData.Name)) {
						} else {
							_data.Add(rowData);
						}
					}
					
					List<GiftMessage> acceptAndResendEntries = FBGiftingModel.Instance.AcceptAndResendGiftEntries();
					foreach (GiftMessage message in acceptAndResendEntries) {
						InboxRowData rowData = new InboxRowData();
						rowData.isRequest = false;
						rowData.giftMessage = message;

						if (string.IsNullOrEmpty(rowData.Name)) {
						} else {
							_data.Add(rowData);
						}
					}
					
					// Sorts after both lists are merged so requests and gifts interleave by time.
					_data.Sort();
				}
				
				return _data;
			}
			set {
				_data = value;
			}
		}
		
		private static Vector2 _cellSize = new Vector2(460, 120);

		int ITableViewDataSource.GetNumberOfCellsForTableView(TableViewBase tableView)
		{
			// With 12 entries and maxRowsToDisplay 10, the table gets 10 cells.
			return Math.Min(_Data.Count, maxRowsToDisplay);
		}
		
		Vector2 ITableViewDataSource.GetSizeForCellInTableView(TableViewBase tableView, int index)
		{
			return _cellSize;
		}
		
		GameObject ITableViewDataSource.GetCellForIndexInTableView(TableViewBase tableView, int index)
		{
			// The name includes the index so reuse returns the cell that was built for the same
			// row.
			string cellName = "InboxRow_" + index;
			GameObject rowObject = tableView.GetReusableCell(cellName);
			// A new cell loads its prefab through a callback, and the row is set up only once that
			// has loaded; a reused cell is set up at once.
			if (rowObject == null) {
				rowObject = new GameObject(cellName, typeof(RectTransform));
				var prefabName = DeviceUtils.IsGamePortraitOrientation() == false ? "InboxRowLandscape" : "InboxRow";
				PrefabLoader.InstantiateOnObject(rowObject, prefabName, (loadedObject) => {
	        		SetupRow(loadedObject, index);
	    		});
			} else {
				SetupRow(rowObject, index);
			}
			
			return rowObject;
		}
		
		public static void Present(InboxController controller, ViewPresentation presentationType)
		{
			int newsRefreshInterval = AppConstants.Instance.NewsRefreshInterval;
			int groupDataRefreshInterval = AppConstants.Instance.GroupDataRefreshInterval;
			
			// Polls only when both the last update and the last poll are older than the interval;
			// with an interval of 60, news updated 90 s ago but polled 30 s ago is not polled.
			if (Time.time - News.Instance.lastUpdatedTime > newsRefreshInterval && Time.time - lastPollNewsTime > newsRefreshInterval) {
				FBGiftingModel.Instance.PollNewsMessage();
				lastPollNewsTime = Time.time;
			}
			
			// Group data additionally needs a non-empty Facebook access token.
			if (Time.time - FacebookFriendsPlayingGame.Instance.lastUpdatedTime > groupDataRefreshInterval && Time.time - lastPollGroupDataTime > groupDataRefreshInterval &&
				!String.IsNullOrEmpty (FB.AccessToken)) {
				GetGroupDataMessage getGroupDataMessage = new GetGroupDataMessage (FB.AccessToken);
				StormAPI.Instance.PerformRequest<GetGroupDataMessage> (getGroupDataMessage);
				lastPollGroupDataTime = Time.time;
			}
		
			// Queues ShowView; presentationType decides when it runs.
			ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
		}
		
		void ShowView()
		{
			// The orientation is read only at creation, which is why a rotation leads to
			// re-presenting.
			string prefabName = DeviceUtils.IsGamePortraitOrientation() == false ? "InboxDialogLandscape" : "InboxDialog";
			ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, prefabName, (dialog) => {
	            dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();

	            InboxView view = dialog.gameObject.GetComponent<InboxView>();
	            view.Configure(this);
	            dialog.Show();
	            dialog.SubscribeToViewEvents(this);
	            // Listeners are added only after _dialog is assigned a few lines below, inside the
	            // same callback, before any later orientation event can reach the handler.
	            AddListeners();
				
				this._dialog = dialog;
			});
		}
		
		// Private...
		private void AddListeners()
		{
			DeviceOrientationEventManager.Instance.DeviceOrientationChanged += OnDeviceOrientationChanged;
		}
		
		private void RemoveListeners()
		{
			DeviceOrientationEventManager.Instance.DeviceOrientationChanged -= OnDeviceOrientationChanged;
		}
		
		/// <summary>
		/// Marks the dialog to hide without animation and flags the rotation so the next dismissal
		/// re-presents it.
		/// </summary>
		private void OnDeviceOrientationChanged()
		{
			_dialog.GetOrAddComponent<DialogHideWithoutAnimation>();
			_isRotating = true;
		}
		
		/// <summary>
		/// Prefabs without an InboxRowView are left unconfigured. The row controller gets the name,
		/// fbuid and either requestId or giftId, depending on the row kind.
		/// </summary>
		private void SetupRow(GameObject loadedObject, int index)
		{
			InboxRowView rowView = loadedObject.GetComponentInChildren<InboxRowView>();
			if (rowView == null) {
				return;
			}
			
			InboxRowController controller = new InboxRowController();
			InboxRowData rowData = _Data[index];
			controller.isRequest = rowData.isRequest;
			
			controller.senderName = rowData.Name;
			
			controller.fbuid = rowData.Fbuid;
			
			if (rowData.isRequest) {
				controller.requestId = rowData.requestMessage.requestId;
			} else {
				controller.giftId = rowData.giftMessage.giftId;
			}
			
			rowView.Configure(controller);
		}
	        
		/// <summary>
		/// Listeners go at the start of hiding, so a rotation during the hide animation is not
		/// flagged.
		/// </summary>
		public void OnViewHideBegin(GameObject view)
		{
			RemoveListeners();
		}

		/// <summary>
		/// Removes ShowView from the presentation queue; if a rotation was flagged, presents again
		/// immediately and clears the flag.
		/// </summary>
		public void OnViewDismiss(GameObject view)
		{
			if (ViewPresentationManager.Instance != null) {
				ViewPresentationManager.Instance.Remove(ShowView);
			}
			_dialog.UnsubscribeToViewEvents(this);
			
			if (_isRotating == true) {
				Present(this, ViewPresentation.Immediate);
				_isRotating = false;
			}
		}
		
		public void ShowSendLives()
		{
			SocialDialogHelper.ShowDialogWithType(SocialDialogType.SendLives, ViewPresentation.Immediate);
		}

		public void ShowAskForLives()
		{
			SocialDialogHelper.ShowDialogWithType(SocialDialogType.AskForLives, ViewPresentation.Immediate);
		}
		
		public void ShowInviteFriends()
		{
			AppFacebookHelper.Instance.Invite();
		}

		/// <summary>
		/// The next _Data read rebuilds the list from the gifting model.
		/// </summary>
		public void Clear()
		{
			_data = null;
		}
		
		public bool HasData()
		{
			// Reading _Data builds the cache if it was cleared.
			return _Data.IsEmpty() == false;
		}
	}
}
