using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.UI;
using Belsavel.Audio;
using Belsavel.Puzzle;
using Belsavel.Energy;
using Belsavel.Levels;

namespace Belsavel.Game
{

	/// <summary>
	/// Manages the WorldMap. Provides the logic for composing the worldmap by structuring the regions. This controller is backed by the LevelData messages.
	/// </summary>
	public class WorldMapRegionsController : MonoBehaviour, ITableViewDataSource
	{
		/// <summary>
		/// The width of each world map level region prefab
		/// </summary>
		public const float LEVEL_REGION_WIDTH = 1080f;
		/// <summary>
		/// The height of each world map level region prefab
		/// </summary>
		public const float LEVEL_REGION_HEIGHT = 3840f;	
		/// <summary>
		/// The maximum number of level nodes each region supports
		/// </summary>
		public const int MAX_OBJECTS_PER_REGION = 100;

		/// <summary>
		/// The height of the region preceding the current page. Plus half the page header height.
		/// </summary>
		public const float PAGE_HEAD_HEIGHT = 1600f;
		/// <summary>
		/// The height of the last level region of a page
		/// </summary>
		public const float PAGE_TAIL_HEIGHT = 3400f;

		/// <summary>
		/// The prefix for sorting layer names.
		/// </summary>
		public const string SORTING_LAYER_NAME = "WorldMapRegion"; //We use the prefix as region regions have to be in different sorting levels to avoid overlapping the level nodes in the region above.
		/// <summary>
		/// The game object tag for level nodes
		/// </summary>
		public const string LEVEL_NODE_TAG = "WorldMapLevelNode";
		/// <summary>
		/// The game object tag for vignettes (not the ones in the background, which are just sprites).
		/// </summary>
		public const string LEVEL_VIGNETTE_TAG = "WorldMapLevelVignette";
		/// <summary>
		/// The game object tag for a page header node
		/// </summary>
		public const string PAGE_NODE_HEAD_TAG = "WorldMapPageNodeHead";
		/// <summary>
		/// The game object tag for a page tail node
		/// </summary>
		public const string PAGE_NODE_TAIL_TAG = "WorldMapPageNodeTail";
		
		/// <summary>
		/// Time in seconds to wait for the next attempt of hiding the loadingscreen if the previous one failed due to missing cell (high end devices).
		/// Times out when this wait is finished twice in a row.
		/// </summary>
		private const float HIDE_LOADING_SCREEN_FALLBACK_TIME_HIGH_END = 2f;

		/// <summary>
		/// The scale multiplier for the particles representing the active node.
		/// </summary>
		private const float CURRENT_NODE_PARTICLES_SCALE = 1f;
		/// <summary>
		/// Minimum scale for the map to render nodes in gameobjects.
		/// </summary>
		private const float CURRENT_NODE_PARTICLES_SCALE_MIN = 0.01f;
		/// <summary>
		/// Max scroll speed for smooth scrolling animation
		/// </summary>
		private const float SCROLL_SPEED_MAX = 10f;
		
		/// <summary>
		/// Table view instance
		/// </summary>
		[SerializeField]
		private VerticalTableView _tableView;
		
		/// <summary>
		/// Available level ids
		/// </summary>
		private int[] _levelIds;
		/// <summary>
		/// The array of page ids
		/// </summary>
		private int[] _pageIds;

		/// <summary>
		/// Maps page ids and their regions :Dictionary[pageId -> regionDataSortedArray]
		/// </summary>
        private Dictionary<int, List<int>> _pageRegionIds;
		/// <summary>
		/// Maps region ids their level ids and their :Dictionary[regionId -> levelDataSortedArray]
		/// </summary>
        private Dictionary<int, List<int>> _regionLevelIds;
		/// <summary>
		/// Maps region ids to their page id :Dictionary[regionId -> pageId]
		/// </summary>
        private Dictionary<int, int> _regionPageIds;
		/// <summary>
		/// Maps level ids to their region id :Dictionary[levelId -> regionId]
		/// </summary>
        private Dictionary<int, int> _levelRegionIds;
		/// <summary>
		/// Maps region ids to their region height
		/// </summary>
		public SortedDictionary<int, float> regionHeights = new SortedDictionary<int, float>{
			{15, 3840},
			{20, 5120},
			{25, 6400},
			{30, 7680}
		};

		/// <summary>
		/// Local position of the table view in portrait orientation
		/// </summary>
		public Vector3 tablePositionPortrait = new Vector3(0f, 450f, 900f);
		/// <summary>
		/// Local position of the table view in landscape orientation
		/// </summary>
		public Vector3 tablePositionLandscape = new Vector3(0f, 760f, 780f);

		/// <summary>
		/// Tracks all vignettes by level
		/// </summary>
        private Dictionary<int, WorldMapVignetteController> _pageVignetteControllers = new Dictionary<int, WorldMapVignetteController>();
		/// <summary>
		/// Number of regions in the current page being loaded
		/// </summary>
		private int _currentPageRegionCount;
		
		/// <summary>
		/// The currently loaded map page
		/// </summary>
		private int _currentPageId = -1;
		/// <summary>
		/// The level corresponding to the current active level node in the worldmap.
		/// </summary>
        private int _currentLevelId;
		/// <summary>
		/// When loading a new page, the level this page might transition to when the load is completed.
		/// </summary>
		private int _pendingLevelId;
		/// <summary>
		/// When a level node is tapped, the level dialog that might need to be presented when the map transition is completed.
		/// </summary>
		private int _dialogToOpenLevelId;
		/// <summary>
		/// When intrating with a level node, the vignette that might need to be unlocked when the map transition is completed.
		/// </summary>
        private int _vignetteToUnlockLevelId;

		/// <summary>
		/// Amount of regions to be loaded before any action dependent on loading can be taken (e.g. pageLoadingCompleted)
		/// </summary>
		private int _regionsPendingLoading = int.MaxValue;
		/// <summary>
		/// Time in seconds to wait for the last layers of gameObjects to be loaded in.
		/// </summary>
		private float _regionsWaitingTime = HIDE_LOADING_SCREEN_FALLBACK_TIME_HIGH_END;
		
		/// <summary>
		/// Particles to highlight the current active node.
		/// </summary>
		private GameObject _currentNodeParticlesObject;
		
		/// <summary>
		/// Enumerator used to wait for the end of the current frame.
		/// </summary>
		private WaitForEndOfFrame _waitForEndOfFrameEnumerator = new WaitForEndOfFrame();
		/// <summary>
		/// Enumerator used to wait for package downloads to start.
		/// </summary>
		private WaitForSeconds _downloadEnumerator = new WaitForSeconds(4);
		
		/// <summary>
		/// List with the packages the worldmap region needs to present and loads.
		/// </summary>
        private List<string> _regionsToDownload = new List<string>();
		/// <summary>
		/// Flag if a worldmap region resource package is under download
		/// </summary>
		private bool _pollingForRegionDownloads;		

		/// <summary>
		/// Flag to indicate that the map is showing nodes (The player is not in the level previews) - Should be passed down from the session hierarchy.
		/// </summary>
		private bool _isActive = true;

		#region ITableViewDataSource
		/// <summary>
		/// Index 0 is the page tail and, except on the first page, the last index is the page head;
		/// every cell in between is one region of the current page. The first page has no previous
		/// page, so it gets no head cell. For example, a page with 3 regions gives 4 cells on the
		/// first page and 5 cells on any later page.
		/// </summary>
		int ITableViewDataSource.GetNumberOfCellsForTableView(TableViewBase tableView)
		{
			if (IsFirstPage(_currentPageId)) 
			{
				return _currentPageRegionCount + 1;
			} 
			
			return _currentPageRegionCount + 2;
		}
		
		/// <summary>
		/// Gets the size for worldmap cell. [Index 0 is the top of the page]
		/// </summary>
		/// <returns>The size for worldmap cell.</returns>
		/// <param name="tableView">Table view.</param>
		/// <param name="index">Index.</param>
		Vector2 ITableViewDataSource.GetSizeForCellInTableView(TableViewBase tableView, int index)
		{
			// Index 0 is the top of the page and always holds the tail prefab that leads on to the
			// next page or to the map end.
			if (index == 0) 
			{
				return new Vector2(LEVEL_REGION_WIDTH, PAGE_TAIL_HEIGHT);
			}
			
			// The head cell exists only when there is a previous page, so this test has to match
			// the cell count returned above.
			if (!IsFirstPage(_currentPageId) && IsLastTableCell(tableView, index)) 
			{
				return new Vector2(LEVEL_REGION_WIDTH, PAGE_HEAD_HEIGHT);
			}
			
			// This default covers an index that resolves to region 0, which happens when the index
			// falls outside the current page's region list.
			float height = LEVEL_REGION_HEIGHT;
			int regionId = GetTableCellRegionId(tableView, index);
			if (_regionLevelIds.ContainsKey(regionId)) {
				height = GetRegionHeight(regionId);
			}
			return new Vector2(LEVEL_REGION_WIDTH, height);
		}
		
		/// <summary>
		/// Gets the cell for an specific index in the world map.
		/// </summary>
		/// <returns>The cell for world map.</returns>
		/// <param name="tableView">Table view.</param>
		/// <param name="index">Index.</param>
        GameObject ITableViewDataSource.GetCellForIndexInTableView(TableViewBase tableView, int index)
		{
			// The reuse key includes the index, so a reused cell always has the same kind of
			// content (tail, head or a given region slot) it was built with.
			string objName = "RegionHolder_" + index;
			GameObject cell = tableView.GetReusableCell(objName);
			//Create empty or reuse
			if (cell == null) 
			{
				cell = new GameObject(objName, typeof(RectTransform));
	
				if (index == 0) 
				{
					// The tail cell shows the end of the map only on the last page. On every other
					// page it shows a tail view that is wired to the next page id.
					bool isLastPage = IsLastPage(_currentPageId);
					string prefabName = isLastPage ? "WorldMapEnd" : "WorldMapPageEndTail";
					PrefabLoader.InstantiateOnObject(cell, prefabName, loadedObject => {
						// The tail prefab is shifted down inside its cell so it lines up with the
						// region below.
						loadedObject.transform.localPosition = new Vector3(0, -2380f, 0);
						
						if (!isLastPage) 
						{
							PageTailView pageTailView = loadedObject.GetComponent<PageTailView>();
							
							if (pageTailView != null) 
							{
								int nextPageId = GetNextPageId(_currentPageId);
								pageTailView.SetupForPage(this, _currentPageId, nextPageId);
							}
						}
						
						// Each cell that finishes loading counts down the total set in
						// LoadPageData. LoadingCompleted waits for this count to reach zero.
						_regionsPendingLoading--;
					});
						
				} 
				else if (!IsFirstPage(_currentPageId) && IsLastTableCell(tableView, index)) 
				{
					// The head cell is wired to the previous page, so tapping it loads that page.
					PrefabLoader.InstantiateOnObject(cell, "WorldMapPageEndHead", loadedObject => {
						PageHeadView pageHeadView = loadedObject.GetComponent<PageHeadView>();
						if (pageHeadView != null) 
						{
							int previousPageId = GetPreviousPageId(_currentPageId);
							pageHeadView.SetupForPage(this, _currentPageId, previousPageId);
						}
						
						_regionsPendingLoading--;
					});
				}
				else 
				{
					// Regions are listed bottom-up in the page data, but table indexes run
					// top-down, so the id comes from the reversed index.
					int regionId = GetTableCellRegionId(tableView, index);
					float regionHeight = GetRegionHeight(regionId);

					string regionName = GetRegionName(regionId);
					string packageName = "region_" + regionId.ToString("00");
					// The placeholder path is taken only when the package is known and not yet on
					// the device. If it is downloaded, or no such package exists, the region
					// prefab is loaded directly.
					if(!Singleton<PackageManager>.Instance.IsDownloaded(packageName) && Singleton<PackageManager>.Instance.PackageExists(packageName))
					{
						// Register the package (creates placeholder) and start the downloading process
						Singleton<PackageManager>.Instance.AddPackageNameAndStartDownloading(packageName);
						// Renaming the cell changes its reuse key, so a later reload builds the
						// real region instead of reusing the placeholder.
						cell.name = "Empty Region";
						PrefabLoader.InstantiateOnObject(cell, "WorldMapRegion_empty", loadedObject => {
							var rectTransfom = loadedObject.transform as RectTransform;
							if(rectTransfom != null)
							{
								// Make sure placeholder region matches the real package
								rectTransfom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, regionHeight);
							}
							// The placeholder also counts as loaded, so the loading screen is not
							// held open by a download.
							_regionsPendingLoading--;
						});
                        // Each package is queued only once. Starting the coroutine again is
                        // harmless, because LoadRegionAfterDownloading returns at once while a
                        // polling loop is already running.
                        if (!_regionsToDownload.Contains(packageName))
						{
							_regionsToDownload.Add(packageName);
							StartCoroutine(LoadRegionAfterDownloading());
						}
					}
					else
					{
						PrefabLoader.InstantiateOnObject(cell, regionName, loadedObject => {
							SetupWorldMapRegion(loadedObject, regionId);
							_regionsPendingLoading--;
						});
					}
				}
			}
			
			return cell;
		}
		#endregion

		#region public methods
		/// <summary>
        /// Gets all level identifiers.
		/// </summary>
        /// <value>all level identifiers.</value>
        public int[] LevelIds
        {
            get
            {
                // If this fails, it means the client somehow didn't receive life data for the worldmap.
                // Without this data no levels can be presented.
                if (_levelIds == null)
                {
                    // This is filled lazily on first use. OnGameContextUpdated replaces it when
                    // more levels arrive.
                    _levelIds = Singleton<Belsavel.Puzzle.PuzzleLevelDataDictionary>.Instance.AllLevelIds().ToArray();
                }
                return _levelIds;
            }
        }

		/// <summary>
		/// Flag to indicate that the map is showing nodes (The player is not in the level previews - Should be passed down from the session hierarchy)
        /// </summary>
        public bool MapIsActive
        {
            set
            {
                _isActive = value;

                // When the map is inactive, any queued dialog, vignette unlock or pending scroll
                // is dropped, so none of them fires when the map becomes active again.
                if (!_isActive)
                {
                    _vignetteToUnlockLevelId = 0;
                    _dialogToOpenLevelId = 0;
                    _pendingLevelId = 0;
                }

                if (_isActive)
                {
                    Singleton<AudioController>.Instance.PlayBGMusic("bg_worldmap.wav", false);
                }
            }
			get { return _isActive; }
        }
        #endregion

        private void Start()
        {
            // The table position has to be set before the first layout, so that it matches the
            // current orientation.
            OnDeviceOrientationChanged();
            AddListeners();
            // The level hierarchy contains information on pages, regions and levels.
            GetLevelHierarchy();
			_currentLevelId = GetLastUnlockedLevelId();
        }
        private void OnEnable()
        {
			// Coroutines stop when the object is disabled, so the flag may still read true from an
			// interrupted loop. It is reset here so polling can restart.
			_pollingForRegionDownloads = false;
			StartCoroutine(LoadRegionAfterDownloading());
		}

        private void OnDestroy()
        {
            RemoveListeners();
		}

		private int RegionCountPadding
		{
			get
			{ 
				// This is the number of non-region cells beyond the tail: 1 on the first page
				// (tail only), 2 on other pages (tail and head).
				return IsFirstPage(_currentPageId) ? 1 : 2; 
			}
		}
		
		private bool IsLastTableCell(TableViewBase tableView, int index)
		{
			// This goes back through the data source on purpose, so the count always reflects the
			// current page's region count.
			int numberOfCells = tableView.DataSource.GetNumberOfCellsForTableView(tableView);
			return index == numberOfCells - 1;
		}
		
		private int GetTableCellRegionId(TableViewBase tableView, int index) 
		{
			int numberOfCells = tableView.DataSource.GetNumberOfCellsForTableView(tableView);
			// For example, with 5 cells on a non-first page, index 1 gives 5 - 1 - 2 = 2, which is
			// the third region (the top one). Index 3 gives 0, which is the first region (the
			// bottom one).
			int reversedIndex = numberOfCells - index;
			return GetRegionId(reversedIndex - RegionCountPadding);
		}
		/// <summary>
		/// Called when device orientation changes.
		/// </summary>
		private void OnDeviceOrientationChanged()
		{
			_tableView.gameObject.transform.localPosition = (DeviceUtils.IsGamePortraitOrientation()) ? tablePositionPortrait : tablePositionLandscape;
		}
		/// <summary>
		/// Adds the listeners.
		/// </summary>
		private void AddListeners()
		{
			GameContextController.OnGameContextUpdated += OnGameContextUpdated;
			// The orientation manager may be absent, for example in editor scenes, so subscribing
			// is skipped with a warning instead of throwing.
			if (Singleton<DeviceOrientationEventManager>.Instance != null)
			{
				Singleton<DeviceOrientationEventManager>.Instance.DeviceOrientationChanged += OnDeviceOrientationChanged;
			}
			else
			{
				Debug.LogWarning("Singleton Instance is NULL. Check if the [Singletons] folder sneaked in into the main scene of the editor, and delete it.");
			}
		}
		/// <summary>
		/// Removes the listeners.
		/// </summary>
		private void RemoveListeners()
		{
			GameContextController.OnGameContextUpdated -= OnGameContextUpdated;
			if (Singleton<DeviceOrientationEventManager>.Instance != null)
			{
				Singleton<DeviceOrientationEventManager>.Instance.DeviceOrientationChanged -= OnDeviceOrientationChanged;
			}
		}
		/// <summary>
		/// Some level data was updated in the client.
		/// </summary>
		/// <param name="updatedKeys">The gameContext keys that were updated</param>
		private void OnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (updatedKeys.ContainsKey("LevelDatas")) 
			{
				List<int> levelIds = Singleton<PuzzleLevelDataDictionary>.Instance.AllLevelIds();

				// The hierarchy is rebuilt only when the number of levels grows. An update with
				// the same number of levels or fewer keeps the current layout.
				if (_levelIds == null || levelIds.Count > _levelIds.Length) {
					_levelIds = levelIds.ToArray();
					// Rebuilding clears the lazily built lookup maps. Clearing the table forces
					// every cell to be rebuilt from the new data.
					GetLevelHierarchy();
					_tableView.ClearTable();
				}
			}
		}
		/// <summary>
		/// Loads the regions and centers the view on an specific level node.
		/// </summary>
		/// <param name="levelId">Level identifier.</param>
        public void LoadLevel(int levelId, bool openDialog = false)
        {
            // A level id that is unknown or not positive falls back to the current active level.
            if (!IsValidLevelId(levelId))
            {
                levelId = _currentLevelId; // Go to current active level node
            }
            if (openDialog)
            {
                _dialogToOpenLevelId = levelId; // If a level is specified, it means the user just tapped on a previous node. If open dialog is false, this means the user went back from a map dialog. This should allow us to go back to the previous node.
            }
			// An unlocked vignette on the current level is queued here and processed by
			// TransitionToLevel once the scroll is done.
			if (_pageVignetteControllers.ContainsKey(_currentLevelId) 
			    && !_pageVignetteControllers[_currentLevelId].Unlocked) 
			{
                _vignetteToUnlockLevelId = _currentLevelId; // Queue processing of a vignette once return to this page is complete.
			}

            // A level on another page loads that page first, and the scroll happens in
            // LoadingCompleted. A level on this page scrolls immediately.
            int pageForLevel = GetLevelPageId(levelId);
			if(_currentPageId != pageForLevel) 
			{	
                _pendingLevelId = levelId; // Save the last unlocked level, which will become active when the region in which it it isn available.
                LoadPage(pageForLevel, false);
			} 
			else
			{
                ScrollToLevelNode(levelId, false);
			}
		}
		
		/// <summary>
		/// Initiate level transition, starting with a scroll into the current last unlocked level.
		/// </summary>
		/// <param name="levelId">Level id of a node tapped by the player or null if it's the current level node.</param>
        public void OpenLevel(int levelId, bool openDialog = false)
		{
            // The dialog is queued only when the level actually changes. Reopening the current
            // level leaves any earlier queued dialog as it is.
            if (_currentLevelId != levelId)
            {
		        _currentLevelId = levelId;

                if (openDialog)
                {
                    _dialogToOpenLevelId = levelId;
                }
            }
			
			TransitionToLevel();
		}
		
		private void TransitionToLevel()
		{
            // This scrolls to the pending level. ScrollToLevelNode falls back to the current level
            // when no pending level is set, since 0 is not a valid id.
            ScrollToLevelNode(_pendingLevelId, true);
			
			// When a vignette has to unlock, the dialog is presented from the unlock callback, so
			// it appears after the unlock and not on top of it.
			if (IsValidLevelId(_vignetteToUnlockLevelId)) 
			{
				StartCoroutine(UnlockLevelVignette());
			}
			else 
			{
                PresentLevelStartDialog();
			}
		}
		
		private IEnumerator UnlockLevelVignette() 
		{
			yield return new WaitForSeconds(0.5f); // Wait for the scroll to complete 
			
			if (_pageVignetteControllers.ContainsKey(_vignetteToUnlockLevelId))
			{
                _pageVignetteControllers[_vignetteToUnlockLevelId].Unlock(UnlockLevelVignetteCallback);
			}
			
			// This is cleared even when no controller was found, so a missing vignette cannot
			// block later transitions.
			_vignetteToUnlockLevelId = 0;			
		}
		private void UnlockLevelVignetteCallback() 
		{
            PresentLevelStartDialog();
		}
		
		private void PresentLevelStartDialog()
		{
            // The queued dialog is shown at most once, because its id is reset to 0 after
            // presenting.
            if (IsValidLevelId(_dialogToOpenLevelId))
			{
                PresentLevelStartDialog(_dialogToOpenLevelId);
                _dialogToOpenLevelId = 0;                
            }
        }
        private void PresentLevelStartDialog(int levelId)
        {
            ILevelProgressMessage levelProgress = Singleton<PuzzleLevelProgressDictionary>.Instance.LevelProgressForLevel(levelId);
			
            // A level with no progress record gets a null progress message.
            LevelProgressMessage levelProgressMessage = (levelProgress == null) ? null : levelProgress.LevelProgress;
			
            LevelStartViewController playViewController = new LevelStartViewController();
            playViewController.regionId = GetLevelRegionId(levelId);
            playViewController.levelDataMessage = Singleton<AppLevelDataDictionary>.Instance[levelId];
            playViewController.levelProgress = levelProgressMessage;
            LevelStartViewController.Present(playViewController, ViewPresentation.Background);
        }

		private void GetLevelHierarchy() 
		{
			PuzzleLevelDataDictionary levelData = Singleton<PuzzleLevelDataDictionary>.Instance;
			// The maps are replaced wholesale, so the lazily derived maps below are nulled to
			// force them to rebuild from the new data.
			levelData.LevelHierarchy(out _pageRegionIds, out _regionLevelIds);
			_pageIds = _pageRegionIds.Keys.ToArray();
			// Page order is numeric order of the ids. Next, previous, first and last page all
			// depend on this sort.
			Array.Sort(_pageIds);
			// -1 means no page has been loaded yet, so there is no region count to refresh.
			if (_currentPageId >= 0) 
			{
				_currentPageRegionCount = _pageRegionIds[_currentPageId].Count;
			}
			_regionPageIds = null;
			_levelRegionIds = null;
		}

		/// <summary>
		/// Determines whether the specified level id is a known, positive level id.
		/// </summary>
		/// <param name="levelId">Level identifier.</param>
		private bool IsValidLevelId(int levelId)
		{
			// This is a linear search over all level ids on every call.
			return levelId > 0 && Array.IndexOf(LevelIds, levelId) != -1;
		}
		
		/// <summary>
		/// Gets the first level identifier in a regions page.
		/// </summary>
		/// <returns>Zero if not found.</returns>
		/// <param name="pageId">Page identifier.</param>
		private int GetFirstLevelId(int pageId)
		{
			List<int> regions = _pageRegionIds.GetValueOrDefault(pageId);
			
			if (regions != null && regions.Count > 0) 
			{
				int regionId = regions[0];
				List<int> levels = _regionLevelIds.GetValueOrDefault(regionId);
				
				if(levels!= null && levels.Count > 0)
				{
					return levels[0];
				}
			}
			return 0;
		}
		/// <summary>
		/// Gets the last level id in a regions page.
		/// </summary>
		/// <returns>Zero if not found.</returns>
		/// <param name="pageId">Page identifier.</param>
		private int GetLastLevelId(int pageId)
		{
			List<int> regions = _pageRegionIds.GetValueOrDefault(pageId);
			
			if (regions != null && regions.Count > 0) 
			{
				int regionId = regions[regions.Count - 1];
				List<int> levels = _regionLevelIds.GetValueOrDefault(regionId);
				
				if(levels!= null && levels.Count > 0)
				{
					return levels[levels.Count - 1];
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Get the worldmap node since which the player should restart the gameplay.
		/// If there is no progress, the worldmap defaults to the first node (which has to be unlocked by default).
		/// </summary>
		private int GetLastUnlockedLevelId() 
		{
            // The first entry of the furthest-levels list is taken as the restart level. With no
            // progress, the first known level is used instead.
            List<int> furthestLevels = Singleton<PuzzleLevelDataDictionary>.Instance.FurthestLevels(Singleton<PuzzleLevelProgressDictionary>.Instance);
			if (furthestLevels.Count > 0) 
			{
				return furthestLevels[0];				
			}
			
			return LevelIds[0];
		}
		
		/// <summary>
		/// Determines whether this instance is valid region identifier the specified regionId.
		/// </summary>
		/// <returns><c>true</c> if this instance is valid region identifier the specified regionId; otherwise, <c>false</c>.</returns>
		/// <param name="regionId">If set to <c>true</c> region identifier.</param>
		private bool IsValidRegionId(int regionId){
			// Zero is the "not found" value returned by the lookups below, so only positive ids
			// count as valid.
			return regionId > 0;
		}
		/// <summary>
		/// Gets the region identifier by page and index.
		/// </summary>
		/// <returns>Zero if not found.</returns>
		/// <param name="pageId">Page identifier.</param>
		/// <param name="regionIndex">Region index.</param>
		private int GetRegionId(int pageId, int regionIndex)
		{
			List<int> regions = _pageRegionIds.GetValueOrDefault(pageId);
			
			// A negative index is not guarded against here. Callers derive indexes from the cell
			// count, so those indexes stay at 0 or above.
			if (regions != null && regions.Count > 0 && regionIndex < regions.Count) 
			{
				return regions[regionIndex];
			}		
			return 0;
		}
		
		/// <summary>
		/// Gets the region id by index from the current page.
		/// </summary>
		/// <returns>The region identifier by index.</returns>
		/// <param name="regionIndex">Region index.</param>
		private int GetRegionId(int regionIndex)
		{
			return GetRegionId(_currentPageId, regionIndex);
		}
		
		/// <summary>
		/// Gets the name of the region asset by (region) id.
		/// </summary>
		/// <returns>The region name.</returns>
		/// <param name="regionId">Region identifier.</param>
		private string GetRegionName(int regionId)
		{
			// The asset name is the sorting-layer prefix followed by a two-digit id, for example
			// region 7 gives "WorldMapRegion07".
			return SORTING_LAYER_NAME+regionId.ToString("00");
		}
		
		/// <summary>
		/// Gets the page identifier by region id.
		/// </summary>
		/// <returns>Zero if not found.</returns>
		/// <param name="regionId">Region identifier.</param>
		private int GetRegionPageId(int regionId)
		{
			// This is built lazily from the page map and rebuilt after GetLevelHierarchy sets it
			// to null. If a region appears on two pages, the page iterated last wins.
			if (_regionPageIds == null) {
				_regionPageIds = new Dictionary<int, int>();
				foreach (var pageRegions in _pageRegionIds) {
					List<int> regions = pageRegions.Value;
					for (int i = 0; i < regions.Count; i++) {
						_regionPageIds[regions[i]] = pageRegions.Key;
					}
				} 
			} 
			if (_regionPageIds.ContainsKey (regionId))
				return _regionPageIds [regionId];
			else
				return 0;
		}
		
		/// <summary>
		/// Gets the region id by level id.
		/// </summary>
		/// <returns>Zero if not found.</returns>
		/// <param name="levelId">Level identifier.</param>
		private int GetLevelRegionId(int levelId)
		{
			// This is built lazily and invalidated in the same way as the region-to-page map. If a
			// level is listed twice, the region iterated last wins.
			if (_levelRegionIds == null) {
				_levelRegionIds = new Dictionary<int, int>();
				foreach (var regionLevels in _regionLevelIds) {
					List<int> levels = regionLevels.Value;
					for (int i = 0; i < levels.Count; i++) {
						_levelRegionIds[levels[i]] = regionLevels.Key;
					}
				} 
			} 
			if (_levelRegionIds.ContainsKey (levelId))
				return _levelRegionIds [levelId];
			else
				return 0;
		}
		
		/// <summary>
		/// Gets the page a level is assigned to.
		/// </summary>
		/// <returns>Zero on failure.</returns>
		/// <param name="levelId">Level identifier.</param>
		public int GetLevelPageId(int levelId)
		{
			int regionId = GetLevelRegionId(levelId);
			if (IsValidRegionId(regionId)){
				return GetRegionPageId(regionId);
			}
			return 0;
		}
		
		/// <summary>
		/// Gets the level index within region.
		/// </summary>
		/// <returns>The level index within region.</returns>
		/// <param name="levelId">Level identifier.</param>
		private int GetLevelIndexWithinRegion(int levelId)
		{
			int regionId = GetLevelRegionId(levelId);
			List<int> levels = _regionLevelIds.GetValueOrDefault(regionId);
			
			if (levels != null){
				return levels.IndexOf(levelId);
			}
			return -1;
		}

		/// <summary>
		/// Gets the region index within it's assigned page.
		/// </summary>
		/// <returns>The region index within page.</returns>
		/// <param name="regionId">Region identifier.</param>
		private int GetRegionIndexWithinPage(int regionId)
		{
			int pageId = GetRegionPageId(regionId);
			List<int> regions = _pageRegionIds.GetValueOrDefault(pageId);
			
			if (regions != null){
				return regions.IndexOf(regionId);
			}
			return -1;
		}
		
		/// <summary>
		/// Gets the index of an specific page.
		/// </summary>
		/// <returns>The page index.</returns>
		/// <param name="pageId">Page identifier.</param>
		private int GetPageIndex(int pageId)
		{
			return Array.IndexOf(_pageIds, pageId);
		}
		/// <summary>
		/// Determines whether this instance is valid page identifier the specified pageId.
		/// </summary>
		/// <returns><c>true</c> if this instance is valid page identifier the specified pageId; otherwise, <c>false</c>.</returns>
		/// <param name="pageId">If set to <c>true</c> page identifier.</param>
		private bool IsValidPageId(int pageId)
		{
			return (Array.IndexOf(_pageIds, pageId) != -1);
		}
		/// <summary>
		/// Determines whether this instance is first page the specified pageId.
		/// </summary>
		/// <returns><c>true</c> if this instance is first page the specified pageId; otherwise, <c>false</c>.</returns>
		/// <param name="pageId">If set to <c>true</c> page identifier.</param>
		private bool IsFirstPage(int pageId)
		{
			// An unknown page id, including -1, gives -1 here and is not treated as the first
			// page.
			return Array.IndexOf(_pageIds, pageId) == 0;
		}
		/// <summary>
		/// Determines whether this instance is last page the specified pageId.
		/// </summary>
		/// <returns><c>true</c> if this instance is last page the specified pageId; otherwise, <c>false</c>.</returns>
		/// <param name="pageId">If set to <c>true</c> page identifier.</param>
		private bool IsLastPage(int pageId)
		{
			// An unknown page id is never treated as the last page, as long as at least one page
			// exists.
			return Array.IndexOf(_pageIds, pageId) == _pageIds.Length - 1;
		}
		/// <summary>
		/// Gets the next page identifier.
		/// </summary>
		/// <returns>Zero if there are no more pages.</returns>
		/// <param name="pageId">Page identifier.</param>
		private int GetNextPageId(int pageId) {
			if (IsValidPageId(pageId) && !IsLastPage(pageId)) 
			{
				return _pageIds[GetPageIndex(pageId) + 1];
			}
			return 0;
		}
		/// <summary>
		/// Gets the previous page identifier.
		/// </summary>
		/// <returns>Zero if there aren't any.</returns>
		/// <param name="pageId">Page identifier.</param>
		private int GetPreviousPageId(int pageId) 
		{
			if (IsValidPageId(pageId) && !IsFirstPage(pageId)) 
			{
				return _pageIds[GetPageIndex(pageId) - 1];
			}
			return 0;
		}
		
		public void OnPageNodeTapped(int pageId) 
		{
			LoadPage(pageId, true);
		}
		
		public void OnLevelNodeTapped(int levelId) 
		{	
            _dialogToOpenLevelId = 0;			
			PresentLevelStartDialog (levelId);
		}
		
		public IEnumerator LoadingCompleted() 
		{
			// This is a time fallback: if some cell never reports in, the wait ends after about 2
			// seconds of frame time instead of hanging the loading screen.
			while (_regionsPendingLoading > 0) 
			{				
                _regionsWaitingTime -= Time.deltaTime;
				yield return _waitForEndOfFrameEnumerator;
				// The waiting time ran out, so we consider the load completed. This is a fallback.
                if (_regionsWaitingTime <= 0) break;
			}
			// The counter is reset to its maximum so that a later call cannot finish early before
			// LoadPageData sets the real count.
			_regionsPendingLoading = int.MaxValue;
			_regionsWaitingTime = HIDE_LOADING_SCREEN_FALLBACK_TIME_HIGH_END;

            // The pending level is consumed here. On a page change, this is where the scroll and
            // the queued dialog actually happen.
            if (IsValidLevelId(_pendingLevelId))
            {
                ScrollToLevelNode(_pendingLevelId, false);
                PresentLevelStartDialog();
                _pendingLevelId = 0;
			}
		}
		
		private void LoadPageData(int pageId)
		{	
			if(_currentNodeParticlesObject != null) 
			{
                // The particles are detached before the cells are cleared, so they survive the
                // table rebuild and can be re-parented to a new node later.
                _currentNodeParticlesObject.transform.parent = null; // "Unparent" the particles so the table view doesn't destroy them
                _currentNodeParticlesObject.SetActive(false);
			}
			
			_pageVignetteControllers.Clear();
			
			if (_tableView.DataSource != this) 
			{
				// Assigning the data source reloads the table view, unless it's the same dataSource in which case we need to force the reload.
				_tableView.DataSource = this;
			} 
			else 
			{
				_tableView.ClearTable();
			}
			// The count covers the tail, the head and every region cell, and each of their prefab
			// callbacks decrements it. Cells already reused do not decrement, which is one reason
			// the time fallback exists.
			_regionsPendingLoading = _tableView.DataSource.GetNumberOfCellsForTableView(_tableView);
		}
		
		private bool LoadPage(int pageId, bool showLoadingView)
		{
            // When the target page is already loaded, the pending count is set to 0 so that any
            // running LoadingCompleted ends right away and just scrolls.
            if (IsValidPageId(_currentPageId) && pageId == _currentPageId)
            {
                // Just load the target node, don't reload.
                _regionsPendingLoading = 0;
                return false;
            }
            
            if (IsValidPageId(pageId) && IsValidPageId(_currentPageId))
            {
                // Unless a level on the new page is already pending, moving forward lands on the
                // first (bottom) level of the new page. Moving back lands on its last (top) level,
                // which is the end nearest the page just left.
                bool isForward = GetPageIndex(pageId) > GetPageIndex(_currentPageId);
                if (!IsValidLevelId(_pendingLevelId) || GetLevelPageId(_pendingLevelId) != pageId)
                {
                    _pendingLevelId = (isForward == false) ? GetLastLevelId(pageId) : GetFirstLevelId(pageId);
                }
				_currentPageId = pageId;
            } 
            else if (!IsValidPageId(_currentPageId))
            {
				// Start up
                _pendingLevelId = _currentLevelId;
                // At startup the requested page is ignored, and the page that holds the current
                // level is loaded instead.
                _currentPageId = GetLevelPageId(_currentLevelId);
            }
			else if (!IsValidPageId(pageId))
			{
				// Invalid target
				return false;
			}

			if (!_pageRegionIds.ContainsKey(_currentPageId))
            {
				// Invalid page
				return false;
			}
			
			// The count must be set before the table asks for its number of cells, whether that
			// happens now or from the loading screen callback.
			_currentPageRegionCount = _pageRegionIds[_currentPageId].Count;
			if (showLoadingView) 
			{	
				// The loading screen runs the page load through the callback and stays up until
				// the LoadingCompleted enumerator finishes.
				LoadingFullScreenViewController loadingFullScreenController = new LoadingFullScreenViewController(LoadingCompleted(), () => {
					LoadPageData(_currentPageId);
				}, null, "dialog_loading_screen_image_0.png");
				LoadingFullScreenViewController.Present(loadingFullScreenController);
			}
			else 
			{
				LoadPageData(_currentPageId);
			}

			return true;
		}
		
		private IEnumerator LoadRegionAfterDownloading()
		{
			if(_pollingForRegionDownloads)
			{
				yield break;
			}
			_pollingForRegionDownloads = true;
			// Wait a bit for the packages to download
			yield return _downloadEnumerator;
			// Only the first queued package is checked. Later packages wait until it finishes, and
			// each completed package triggers a full table reload that swaps placeholders for real
			// regions.
			while(_regionsToDownload.Count > 0)
			{
				string regionPackageName = _regionsToDownload[0];
				if(Singleton<PackageManager>.Instance.IsDownloaded(regionPackageName))
				{
					_regionsToDownload.RemoveAt(0);
					_tableView.ReloadData();
				}
				else
				{
					// Downloading is nudged again on every poll, about every 4 seconds, until the
					// package reports as downloaded.
					Singleton<PackageManager>.Instance.StartDownloading();
					yield return _downloadEnumerator; // wait and test again
				}
			}
			_pollingForRegionDownloads = false;
		}

		private void SetupWorldMapRegion(GameObject mapRegion, int regionId) 
		{
			int regionSortingOrder = GetRegionSortingOrder(regionId);
			// The same sorting order is used for the vignettes and the decor of this region, so
			// they stack as one band.
			int lastUnlockedLevel = GetLastUnlockedLevelId();
			
			List<Transform> nodeTransforms = new List<Transform>();
			
			for (int i = 0; i < mapRegion.transform.childCount; i++) 
			{
				Transform childTransform = mapRegion.transform.GetChild(i);
				if (childTransform.gameObject.tag == LEVEL_NODE_TAG) 
				{
					nodeTransforms.Add(childTransform);
				} 
				else if (childTransform.gameObject.tag == LEVEL_VIGNETTE_TAG) 
				{ 
					WorldMapVignetteController vignetteController = childTransform.gameObject.GetComponent<WorldMapVignetteController>();
					Dictionary<int, WorldMapVignetteMessage> vignettes = Singleton<WorldMapVignettes>.Instance.Vignettes;
					
					if (vignetteController != null) 
					{ 
						// A vignette counts as unlocked when its level id is at or below the last
						// unlocked id, which relies on level ids rising along the map.
						bool isLevelUnlocked = vignetteController.levelId > 0 && vignetteController.levelId <= lastUnlockedLevel;
						if (vignettes.ContainsKey(vignetteController.levelId)) 
						{
							// Only vignettes with data are tracked, so only these can be unlocked
							// later by LoadLevel or OpenLevel.
							_pageVignetteControllers[vignetteController.levelId] = vignetteController;
							vignetteController.Setup(vignettes[vignetteController.levelId], regionSortingOrder, isLevelUnlocked);
							childTransform.gameObject.OffsetRenderersSortingOrderInRange(regionSortingOrder, 0, int.MaxValue);
						} 
						else 
						{
							vignetteController.SetupLocked();
						}
					}
				} 
				else 
				{
					childTransform.gameObject.OffsetRenderersSortingOrderInRange(regionSortingOrder, 0, int.MaxValue);
				}
			}
			
			// Nodes are sorted bottom to top by world height, so the i-th level of the region goes
			// to the i-th lowest node.
			nodeTransforms.Sort(CompareByPosition);
			
			LoadRegionLevelNodes(nodeTransforms, regionId);
			
			// The prefab can hold more nodes than the region has levels. In that case, clouds
			// cover the part above the last used node.
			if (nodeTransforms.Count > _regionLevelIds[regionId].Count) 
			{
				float regionHeight = GetRegionHeight(regionId);
				// For example, a 5120 tall region whose last used node sits at y = 1000 gives 2560
				// - 1000 = 1560, which covers about 30% of the region.
				float yNegativeOffset = (regionHeight/2 - nodeTransforms[_regionLevelIds[regionId].Count - 1].localPosition.y);
				float percentageCovered = yNegativeOffset / regionHeight;
				LoadRegionClouds(mapRegion, regionId, percentageCovered);
			}
		}
		
		/// <summary>
		/// Loads the level nodes in the regions, using the prefab level node and overriding the corresponding component's properties.
		/// </summary>
		/// <param name="nodeTransforms">The level node transforms to use.</param>
		/// <param name="regionId">The level region id.</param>
		private void LoadRegionLevelNodes(List<Transform> nodeTransforms, int regionId) 
		{	
			for (int i = 0; i < nodeTransforms.Count; i++)
			{			
				// Surplus nodes beyond the region's level count are left without a level.
				if (i >= _regionLevelIds[regionId].Count) 
				{
					break;
				}
				
				int levelId = _regionLevelIds[regionId][i];
				LoadLevelNode(nodeTransforms[i], regionId, levelId);
				// Reaching the pending or current level during setup also presents any queued
				// dialog. That dialog is cleared after it is shown, so this fires at most once.
				if (levelId == _pendingLevelId || levelId == _currentLevelId)
				{
                    PresentLevelStartDialog();
				}
			}
		}

		private void LoadRegionClouds(GameObject mapRegion, int regionId, float percentageCovered)
		{			
			var cloudsController = mapRegion.GetOrAddComponent<RegionCloudsController>();
			cloudsController.SetupClouds(LEVEL_REGION_WIDTH, GetRegionHeight(regionId), percentageCovered);
		}
		
		
		private void LoadCurrentNodeParticles(Transform nodeTransform, int regionId) 
		{
			if (nodeTransform == null) return;
			
			if (_currentNodeParticlesObject == null) 
			{
				var particlePrefabName = AssetRegistry.Instance.GetAssetName("WORLD_MAP_ACTIVE_NODE");
				_currentNodeParticlesObject = new GameObject("CurrentNodeParticlesObject");
				_currentNodeParticlesObject.transform.SetParent(nodeTransform, false);
				
				PrefabLoader.InstantiateOnObject(_currentNodeParticlesObject, particlePrefabName, loadedObject => {
					if (loadedObject != null) 
					{
						// The particle prefab is scaled up to match the scale of the map's nodes.
						loadedObject.transform.localScale = new Vector3(100f, 100f, 100f);
						loadedObject.SetLayerRecursively("WorldMap");
						loadedObject.SetSortingLayerInChildren(SORTING_LAYER_NAME);
						// This places the particles 90 orders above the base of their region's
						// band, so they draw over the region's own objects but stay within its
						// 100-order range.
						_currentNodeParticlesObject.SetRenderersSortingOrderInRange(GetRegionSortingOrder(regionId) + MAX_OBJECTS_PER_REGION-10, int.MinValue, int.MaxValue);
					}
				});
				
			} 
			else 
			{
				_currentNodeParticlesObject.transform.SetParent(nodeTransform, false);
				_currentNodeParticlesObject.SetRenderersSortingOrderInRange(GetRegionSortingOrder(regionId) + MAX_OBJECTS_PER_REGION-10, int.MinValue, int.MaxValue);
			}
		}
		
		private void LoadLevelNode(Transform nodeTransform, int levelRegionId, int levelId) 
		{
			// The node is cleared first, so a reused region never stacks a second node view on top
			// of the old one.
			nodeTransform.gameObject.DestroyAllChildren();

			var nodeController = new LevelNodeController(levelId, nodeTransform.gameObject, this);
			LevelNodeController.Present(nodeController);
			
			WorldMapNode worldMapNode = nodeTransform.gameObject.GetOrAddComponent<WorldMapNode>();
			worldMapNode.levelId = levelId;
			worldMapNode.regionId = levelRegionId;
			worldMapNode.nodeController = nodeController;
		}
		
		private void LoadPageNode(GameObject pageNode, string prefabName, int pageId)
		{
			pageNode.DestroyAllChildren();

			// Page ids of 0 or below mean there is no such page, so the node is left empty.
			if (pageId > 0) 
			{
				PrefabLoader.InstantiateOnObject(pageNode, prefabName, loadedObject => {
					if (loadedObject != null) 
					{
						PageNodeView pageNodeView = loadedObject.GetComponentInChildren<PageNodeView>();
						if (pageNodeView != null) 
						{
							pageNodeView.pageId = pageId;
							pageNodeView.controller = this;
						}
					}
				});
			}
		}
		
		private float GetRegionHeight(int regionId) {
			if (_regionLevelIds.ContainsKey(regionId)) 
			{
				int levelCount = _regionLevelIds[regionId].Count;
				foreach (var pair in regionHeights) 
				{
					// The region height is the smallest bracket whose key is at or above the level
					// count. For example, 18 levels give 5120, and 30 levels give 7680.
					if (pair.Key >= levelCount) return pair.Value;
				}
				// A region with more than the largest key's number of levels uses the tallest
				// height.
				return regionHeights.Last().Value;
			}
			
			return LEVEL_REGION_HEIGHT;
		}
		
		private float GetPageScrollY(int levelId)
		{
			if (!IsValidLevelId(levelId)) return 0;
			
			int levelRegionId = GetLevelRegionId(levelId);
			// The scroll distance starts with the page tail, then adds every region above the
			// level's region in the page. Regions later in the list sit higher on the map.
			float levelHeight = PAGE_TAIL_HEIGHT;
			
			List<int> pageRegions = _pageRegionIds[GetRegionPageId(levelRegionId)];
			int regionIndex = pageRegions.IndexOf(levelRegionId);
			for (int i = pageRegions.Count-1; i > regionIndex; i--) 
			{
				levelHeight += GetRegionHeight(pageRegions[i]);
			}
			
			int levelIndex = GetLevelIndexWithinRegion(levelId);
			int levelCount = _regionLevelIds[levelRegionId].Count;
			float regionHeight = GetRegionHeight(levelRegionId);
			// Nodes are treated as evenly spaced, with levelCount + 1 gaps. For example, 20 levels
			// in a 5120 tall region are spaced about 243.8 apart.
			float spaceBetweenLevelNodes = (regionHeight)/(levelCount + 1);
			
			// For example, with a tail of 3400, one 3840 region above, and level index 4 of 20,
			// this gives 7240 + 16 × 243.8 ≈ 11141. Subtracting 2720 gives about 8421.
			float yOffset = levelHeight + ((levelCount   -  levelIndex) * (spaceBetweenLevelNodes));

			return yOffset - 2720f;
		}
		
		private void ScrollToLevelNode(int levelId, bool animate = false)
		{
            if (!IsValidLevelId(levelId)) levelId = _currentLevelId;
			int pageForLevel = GetLevelPageId(levelId);
			// A level on another page is not scrolled to. LoadLevel has to load that page first.
			if (_currentPageId == pageForLevel) 
			{
				float scrollYPosition = GetPageScrollY(levelId);
				if (animate) 
				{
					StartCoroutine(ScrollTableViewToY(scrollYPosition));
				} 
				else 
				{
					_tableView.ScrollY = scrollYPosition;
				}
			}
		}
		
		private IEnumerator ScrollTableViewToY(float scrollY)
		{
			// The target is clamped so the animation never aims past either end of the table.
			scrollY = Mathf.Clamp(scrollY, 0, _tableView.ScrollableHeight);
			float deltaY = _tableView.ScrollY - scrollY;
			
			// Moves shorter than one step are not animated and do not jump either, so the view
			// stays where it is.
			if (Math.Abs(deltaY) < SCROLL_SPEED_MAX) yield break;
			
			while (Math.Abs(deltaY) > 0.1f) 
			{
				// The view moves at most 10 per frame and halves the remaining distance once it is
				// within 10. It ends when less than 0.1 remains, then snaps to the target.
				if (deltaY > SCROLL_SPEED_MAX) 
				{
					deltaY = SCROLL_SPEED_MAX;
				} 
				else if (deltaY < -SCROLL_SPEED_MAX)
				{
					deltaY = -SCROLL_SPEED_MAX;
				} 
				else 
				{
					deltaY = deltaY/2;
				}
				
				// Reaching either scroll limit stops the animation at that edge.
				if (_tableView.ScrollY - deltaY >= _tableView.ScrollableHeight) 
				{
					_tableView.ScrollY = _tableView.ScrollableHeight;
					deltaY = 0;
				} 
				else if (_tableView.ScrollY - deltaY <= 0)
				{
					_tableView.ScrollY = 0;
					deltaY = 0;
				} 
				else
				{
					_tableView.ScrollY -= deltaY;
					deltaY = _tableView.ScrollY - scrollY;
				}
				
				yield return null;
			}

			_tableView.ScrollY = scrollY;
		}
		
		private WorldMapNode WorldMapNodeFromLevelId(int levelId)
		{
			foreach (WorldMapNode node in _tableView.GetComponentsInChildren<WorldMapNode>())
			{
				if (node.levelId == levelId) 
				{
					return node;
				}
			}
			return null;
		}
		
		#region util
		private int GetRegionSortingOrder(int regionId) 
		{
			if (regionId <= 0) 
			{ 
				return 0;
			}
			// Lower regions in a page get higher sorting bands. For example, with 3 regions, index
			// 0 gets 300 and index 2 gets 100. This keeps each region's nodes above the region
			// stacked over them.
			return MAX_OBJECTS_PER_REGION * (_currentPageRegionCount - GetRegionIndexWithinPage(regionId));
		}
		
		private int CompareByPosition(Transform a, Transform b) {
			
			// This sorts in ascending order of world y, so the lowest node comes first.
			if (a.position.y > b.position.y) 
			{
				return 1;
			}
			
			if (a.position.y < b.position.y) 
			{
				return -1;
			}
			
			return 0;				
		}
		#endregion

		#region push
		public void CheckForPushNotificationPermissions()
		{
			if (Singleton<EnergyManager>.Instance.Energy() == 0) 
			{
				// The energy value passed here is always 0.
				CheckEnergyForPushNotificationPermissions(Singleton<EnergyManager>.Instance.Energy());
			}
			else 
			{
				CheckLevelForPushNotificationPermissions(_currentLevelId);
			}
		}
					
		private void CheckLevelForPushNotificationPermissions(int level) 
		{
		}
		
		private void CheckEnergyForPushNotificationPermissions(int energy)
		{
			// The no-energy permission prompt is shown only once per install, because this stored
			// flag is never cleared here.
			if (energy == 0 && !PlayerPrefsX.GetBool("ShowedPromptDueToNoEnergy")) 
			{
				Singleton<PushNotificationManager>.Instance.PromptForNotificationPermissions();
				PlayerPrefsX.SetBool("ShowedPromptDueToNoEnergy", true);
			}
		}
		#endregion

	}
}
