/*
 * A reusable friend-picker dialog set up by the caller: loadData fills the list, sendAction
 * receives the selected fbuids, and the two prefab names pick the dialog layout. It acts as the
 * table's data source and tracks selection by row index. Rotation is handled as in
 * InboxController: the dialog hides without animation and is re-presented on dismissal. Clear
 * drops both the data and the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Belsavel.Core;
using Belsavel.Social;
using Belsavel.UI;
using Belsavel.Core.GameContext;

namespace Belsavel.Game
{
	public class SocialController : ITableViewDataSource, IViewEventSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
	{
		/// <summary>
		/// Called with an empty list each time the cache is filled; it must be set before the first
		/// data read.
		/// </summary>
		public Action<List<IFBUserProfile>> loadData;
		public string prefabName;
		public string landscapePrefabName;
		
		private List<IFBUserProfile> _data;
		/// <summary>
		/// Invoked only when at least one row is selected.
		/// </summary>
		public Action<List<string>> sendAction;

		private SocialView _socialView;
		private Dialog _dialog = null;

		private bool _isRotating = false;

		/// <summary>
		/// Holds indices into _Data, so they stay meaningful only while that list is unchanged;
		/// Clear empties both together.
		/// </summary>
		private HashSet<int> _selectedIndices = new HashSet<int>();

		public SocialController()
		{
		}
		
		private List<IFBUserProfile> _Data {
			get {
				if (_data == null) {
					_data = new List<IFBUserProfile>();
					// The list is filled in place, so loadData adds to the given list rather than
					// returning a new one.
					loadData(_data);
				}
				
				return _data;
			}
			set {
				_data = value;
			}
		}
		
		private static Vector2 _cellSize = new Vector2(460, 100);

		int ITableViewDataSource.GetNumberOfCellsForTableView(TableViewBase tableView)
		{
			return _Data.Count;
		}
		
		Vector2 ITableViewDataSource.GetSizeForCellInTableView(TableViewBase tableView, int index)
		{
			return _cellSize;
		}
		
		GameObject ITableViewDataSource.GetCellForIndexInTableView(TableViewBase tableView, int index)
		{
			string cellName = "SocialRowView_" + index;

			GameObject rowObject = tableView.GetReusableCell(cellName);
			if (rowObject == null) {
				rowObject = new GameObject(cellName, typeof(RectTransform));

				// Row prefab names are fixed here, unlike the dialog prefab, which comes from the
				// fields.
				var prefabName = DeviceUtils.IsGamePortraitOrientation() == false ? "SocialRowLandscape" : "SocialRow";
				PrefabLoader.InstantiateOnObject(rowObject, prefabName, (loadedObject) => {
					SetupRow(loadedObject, index);
				});
			} else {
				SetupRow(rowObject, index);
			}
			
			return rowObject;
		}
		
		public static void Present(SocialController controller, ViewPresentation presentationType)
		{
			ViewPresentationManager.Instance.Push(controller.ShowView, presentationType);
		}

		void ShowView()
		{
			var prefabName = DeviceUtils.IsGamePortraitOrientation() == false ? this.landscapePrefabName : this.prefabName;

			ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, prefabName, (dialog) => {
	            dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
	            SocialView view = dialog.gameObject.GetComponent<SocialView>();
	            view.Configure(this);
	            dialog.SubscribeToViewEvents(this);
	            dialog.Show();
	            AddListeners();

	            this._dialog = dialog;
	            this._socialView = view;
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
		
		private void OnDeviceOrientationChanged()
		{
			_dialog.GetOrAddComponent<DialogHideWithoutAnimation>();
			_isRotating = true;
		}

		/// <summary>
		/// Besides the profile and index, each row controller gets this controller as
		/// parentController.
		/// </summary>
		private void SetupRow(GameObject loadedObject, int index)
		{
			SocialRowView rowView = loadedObject.GetComponentInChildren<SocialRowView>();
			if (rowView == null) {
				return;
			}
			
			SocialRowController controller = new SocialRowController();
			controller.parentController = this;
			controller.profile = _Data[index];
			controller.index = index;
			rowView.Configure(controller);
			// Restores the stored checkbox state whenever a row is set up, including reused cells.
			rowView.ToggleCheckbox(_selectedIndices.Contains(index));
		}
	        
		public void OnViewHideBegin(GameObject view)
		{
			RemoveListeners();
		}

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
		
		/// <summary>
		/// Updates the select-all toggle: with 3 rows, selecting the third makes the count 3 and
		/// turns it on.
		/// </summary>
		public void RowSelected(int index, bool selected)
		{
			if (selected) {
				_selectedIndices.Add(index);
			} else {
				_selectedIndices.Remove(index);
			}
			
			_socialView.ToggleSelectAll(_selectedIndices.Count == _Data.Count);
		}
		
		/// <summary>
		/// Turning select-all off is only honored when every row is selected; with 2 of 5 selected,
		/// it returns without change. Turning it on adds every index, and then the given row views
		/// are updated to match.
		/// </summary>
		public void SelectAllTapped(SocialRowView[] rows, bool selected)
		{
			if (selected == false && _selectedIndices.Count != _Data.Count) {
				return;
			}
			
			if (selected) {
				for(int i = 0; i < _Data.Count; i++) {
					_selectedIndices.Add(i);
				}
			} else {
				_selectedIndices.Clear();
			}
			
			foreach (SocialRowView each in rows) {
				each.ToggleCheckbox(selected);
			}
		}
		
		public void SendButtonTapped()
		{
			List<string> fbuids = new List<string>();
			// HashSet enumeration order is not defined, so the fbuid order is not tied to row
			// order.
			foreach (int selectedIndex in _selectedIndices) {
				fbuids.Add(_Data[selectedIndex].Fbuid);
			}

			if (fbuids.Count > 0) {
				sendAction(fbuids);
			}
		}
		
		public void InviteButtonTapped()
		{
			AppFacebookHelper.Instance.Invite();
		}

		/// <summary>
		/// The next data read calls loadData again.
		/// </summary>
		public void Clear()
		{
			_data = null;
			_selectedIndices.Clear();
		}
		
		public bool HasData()
		{
			return _Data.IsEmpty() == false;
		}
	}
}
