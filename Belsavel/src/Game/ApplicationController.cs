using System.Collections;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.Core.Protobuf;
using Belsavel.Core.AppConstants;
using Belsavel.Game.UI;
using Belsavel.Puzzle;
using Belsavel.PerformanceTracking;
using Belsavel.S8Log;

namespace Belsavel.Game
{
	/// <summary>
	/// Starts the app and switches it between the world map and a puzzle level. Its Animator has the
	/// states Init, Map and Game, run by the ApplicationStateBehaviours. In Init it sets up
	/// serialization, the settings, the API, the game-context models and the cached change events,
	/// then logs in; after the first login it enters the Map, or a new player's first level.
	/// </summary>
	public class ApplicationController : Singleton<ApplicationController>
	{
		/// <summary>
		/// Prefab of the world map, holding the WorldMapRegionsController.
		/// </summary>
		public string worldMapPrefabName = "WorldMap";

		/// <summary>
		/// Prefab of the puzzle level's scenery, holding the AppBackgroundController.
		/// </summary>
		public string gamePrefabName = "PuzzleGame";

		/// <summary>
		/// Tag of the holder of a level's boosts bar, in the level's scenery (gamePrefabName).
		/// </summary>
		public const string BOOSTS_HOLDER_TAG = "BoostsHolder";

		/// <summary>
		/// Seconds before a failed first login is tried again.
		/// </summary>
		public float firstLoginRetryDelay = 5f;

		/// <summary>
		/// True until the first Map or Game state has been entered; the states read and clear it.
		/// </summary>
		public bool _firstLoad = true;

		[SerializeField]
		private WorldMapRegionsController _worldMapRegions;

		[SerializeField]
		private AppBackgroundController _background;

		private static bool _serializationInitialized;

		private Animator _animator;
		private GameContextController _gameContextController;
		private ChangeEventController _changeEventController;
		private bool _hasAdvancedToGame;
		private bool _firstLoginFailed;
		private bool _gameActive;
		private bool _mapSetUp;
		private bool _gameSetUp;
		private bool _appStartDialogShown;
		private BoostsViewController _levelBoosts;

		/// <summary>
		/// The level to play, or to select on the map (0 selects none).
		/// </summary>
		private int _levelId;
		private int _regionId;

		#region MonoBehaviour

		private void Awake()
		{
			_animator = GetComponent<Animator>();
			foreach (ApplicationStateBehaviour state in _animator.GetBehaviours<ApplicationStateBehaviour>()) {
				state.applicationController = this;
			}
		}

		private void Start()
		{
			// A scene object in the app: it is there, with its load timer, before the cache is read.
			if (PerformanceTracker.PerfTracker == null) {
				new GameObject("PerformanceTracker").AddComponent<PerformanceTracker>();
			}

			// Dictionary and list templates get their serializers here, before any message is read;
			// once a process, since the serializers are added to the shared type model.
			if (!_serializationInitialized) {
				ProtobufTemplateManager.InitSerialization();
				_serializationInitialized = true;
			}

			InitAPI();
			InitGameContextModels();
			_changeEventController.RestoreCachedChangeEvents();

			LoginController.OnLoginSuccess += HandleOnLoginSuccess;
			LoginController.OnLoginError += HandleOnLoginError;
			StartCoroutine(LogIn());

			// Set up while the login is on its way; the push notifications hear its success.
			InitServices();
		}

		protected override void OnDestroy()
		{
			LoginController.OnLoginSuccess -= HandleOnLoginSuccess;
			LoginController.OnLoginError -= HandleOnLoginError;
			base.OnDestroy();
		}

		#endregion

		#region Start-up

		/// <summary>
		/// The game context and change event controllers are built inactive, so that they are
		/// wired to each other before their Awake runs, as scene objects are.
		/// </summary>
		private void InitAPI()
		{
			Debug.Log("Server: " + AppConfig.Instance.ApiConnectUrl + " (host " + AppConfig.Instance.Host + "), client " + AppConfig.Instance.Version);

			GameObject gameContextObject = new GameObject("GameContext");
			gameContextObject.SetActive(false);
			DontDestroyOnLoad(gameContextObject);
			_gameContextController = gameContextObject.AddComponent<GameContextController>();
			_changeEventController = gameContextObject.AddComponent<ChangeEventController>();
			_changeEventController.gameContext = _gameContextController;
			gameContextObject.AddComponent<SyncErrorHandler>();
			// The change event controller's hook that rolls loot for the events that drop it.
			gameContextObject.AddComponent<Belsavel.Loot.LootChangeEventHandler>();
			gameContextObject.SetActive(true);

			StormAPI api = Singleton<StormAPI>.Instance;
			api.ceController = _changeEventController;
			api.Init();

			// Created now, so that it hears the first login's outcome.
			Singleton<ConnectionErrorHandler>.Instance.enabled = true;
		}

		/// <summary>
		/// Every model is registered under its game-context key, then the offline cache fills them.
		/// </summary>
		private void InitGameContextModels()
		{
			InitModel(Singleton<SharedConstants>.Instance, "AppConstants", CacheDataType.System);
			InitModel(Singleton<AppConstants>.Instance, "AppConstants", CacheDataType.System);
			InitModel(Singleton<AppStrings>.Instance, "AppStrings", CacheDataType.System);
			InitModel(Singleton<ContentPackages>.Instance, "ContentPackages", CacheDataType.System);
			InitModel(Singleton<AppLevelDataDictionary>.Instance, "LevelDatas", CacheDataType.SDV);
			InitModel(Singleton<PuzzleLevelDataDictionary>.Instance, "LevelDatas", CacheDataType.SDV);
			InitModel(Singleton<WorldMapVignettes>.Instance, "WorldMapVignettes", CacheDataType.SDV);
			InitModel(Singleton<UserInfo>.Instance, "UserInfo", CacheDataType.User);
			InitModel(Singleton<AppUserInfo>.Instance, "UserInfo", CacheDataType.User);
			InitModel(Singleton<AppLevelProgress>.Instance, "UserInfo", CacheDataType.User);
			InitModel(Singleton<Belsavel.Energy.EnergyManager>.Instance, "UserInfo", CacheDataType.User);
			Singleton<Belsavel.Energy.EnergyManager>.Instance.dataSource = Singleton<AppConstants>.Instance;
			InitModel(Singleton<PuzzleLevelProgressDictionary>.Instance, "UserInfo", CacheDataType.User);
			InitModel(Singleton<AppItemList>.Instance, "Items", CacheDataType.SDV);
			// The city board's models; where the code names no key, the key is the model's own name.
			InitModel(Singleton<Belsavel.CellBoard.SharedBoard>.Instance, "Board", CacheDataType.User);
			InitModel(Singleton<Belsavel.Items.CellBoardItemList>.Instance, "Items", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Items.ItemList>.Instance, "Items", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.CellBoard.SharedExpansionList>.Instance, "SharedExpansionList", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.CellBoard.BoardStorageTypeMap>.Instance, "BoardStorageTypeMap", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.CellBoard.CTAInfo>.Instance, "CTAInfo", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.GlobalCraftQueue.GlobalCraftQueueList>.Instance, "GlobalCraftQueueList", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Crafting.CraftList>.Instance, "CraftList", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.GlobalCraftQueue.UserGlobalCraftQueueList>.Instance, "UserGlobalCraftQueueList", CacheDataType.User);
			InitModel(Singleton<Belsavel.DisplayNotice.DisplayNotices>.Instance, "DisplayNotices", CacheDataType.None);
			InitModel(Singleton<Belsavel.Levels.LevelsLeaderboard>.Instance, "Leaderboard", CacheDataType.None);
			InitModel(Singleton<News>.Instance, "News", CacheDataType.None);
			InitModel(Singleton<FacebookFriendsPlayingGame>.Instance, "FacebookFriendsPlayingGame", CacheDataType.None);
			Singleton<Belsavel.CurrencyShop.StoreProductManager>.Instance.InitGameContextModel(_gameContextController);
			Singleton<Belsavel.Tutorials.TutorialManager>.Instance.InitGameContextModel(_gameContextController);
			// Quests, loot, scheduled item grants and the order board; where the code names no key,
			// the key is the model's own name.
			InitModel(Singleton<Belsavel.Quests.QuestList>.Instance, "Quests", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Quests.QuestProgressDictionary>.Instance, Belsavel.Quests.QuestList.QUEST_PROGRESS_GAME_CONTEXT_MODEL_KEY, CacheDataType.User);
			InitModel(Singleton<Belsavel.Loot.ItemLootList>.Instance, "ItemLootList", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Loot.LootEntryList>.Instance, "LootEntryList", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Loot.LootPoolList>.Instance, "LootPoolList", CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Loot.UserLootTrackingList>.Instance, "UserLootTrackingList", CacheDataType.User);
			InitModel(Singleton<Belsavel.Items.ItemGrantSchedules>.Instance, Belsavel.Items.ItemGrantSchedules.ITEM_GRANT_SCHEDULES_GAME_CONTEXT_MODEL_KEY, CacheDataType.SDV);
			InitModel(Singleton<Belsavel.Items.UserScheduledItemGrantList>.Instance, Belsavel.Items.UserScheduledItemGrantList.USER_SCHEDULED_ITEM_GRANT_GAME_CONTEXT_MODEL_KEY, CacheDataType.User);
			InitModel(Singleton<Belsavel.OrderBoard.OrderSlotList>.Instance, "OrderSlotList", CacheDataType.User);
			InitModel(Singleton<Belsavel.OrderBoard.OrderTicketList>.Instance, "OrderTicketList", CacheDataType.User);
			// Scene objects: the loot manager (its Awake makes the drop handler, so the type is set
			// while inactive), the quests' level listener and the level milestones' item grants.
			GameObject lootObject = new GameObject("LootManager");
			lootObject.SetActive(false);
			DontDestroyOnLoad(lootObject);
			lootObject.AddComponent<Belsavel.Loot.LootManager>().lootDropHandlerType = new TypeReferences.ClassTypeReference(typeof(Belsavel.Loot.LootDropHandler));
			lootObject.SetActive(true);
			DontDestroyOnLoad(new GameObject("QuestUserLevelListener").AddComponent<Belsavel.Quests.QuestUserLevelListener>().gameObject);
			Singleton<Belsavel.Items.ScheduledItemGrantsByLevelManager>.Instance.enabled = true;
			// The order board's slots and actions, over the two order models above.
			Singleton<Belsavel.OrderBoard.OrderBoardManager>.Instance.enabled = true;

			_gameContextController.LoadOfflineCache();
		}

		private void InitModel<TData, TSelf>(GameContextModel<TData, TSelf> model, string propertyName, CacheDataType cacheType)
			where TData : class
			where TSelf : MonoBehaviour
		{
			model.propertyName = propertyName;
			model.cacheType = cacheType;
			model.InitGameContextModel(_gameContextController);
		}

		/// <summary>
		/// Logging, performance tracking, push notifications and the Facebook links, which nothing
		/// else sets up.
		/// </summary>
		private void InitServices()
		{
			switch (AppConfig.Instance.Environment) {
				case AppConfig.BuildEnvironment.QA:
					Singleton<S8Logger>.Instance.SetupWithEnvironment(S8LogEnv.S8LogEnvQA);
					break;
				case AppConfig.BuildEnvironment.PROD:
					Singleton<S8Logger>.Instance.SetupWithEnvironment(S8LogEnv.S8LogEnvProd);
					break;
			}
			Singleton<S8Logger>.Instance.RegisterTracker(new S8LogIAPTracker(), S8Logger.CAT_IAP);

			PerformanceTracker.PerfTracker.StartTrackingKey(SharedTrackingKeys.kStartupTrackingKey);

			Singleton<PushNotificationManager>.Instance.Initialize();

			// The game platform (sign-in, leaderboards, achievements) becomes the active one.
			Belsavel.Social.SocialPlatformUtils.Instance.Initialize();

			// Scene objects: they link a Facebook login or logout to the server and send it the
			// friends who play.
			GameObject facebookObject = new GameObject("Facebook");
			DontDestroyOnLoad(facebookObject);
			facebookObject.AddComponent<FBLoginLinker>();
			facebookObject.AddComponent<FBFriendUpdater>();
			facebookObject.AddComponent<FBLogoutLinker>();

			// Its Awake makes the collector, so the type is set while inactive.
			GameObject notifications = new GameObject("LocalNotificationManager");
			notifications.SetActive(false);
			notifications.AddComponent<LocalNotificationManager>().notificationCollector = new TypeReferences.ClassTypeReference(typeof(AppLocalNotificationCollector));
			notifications.SetActive(true);
		}

		private void HandleOnLoginSuccess(IAPIRequest request, ResponseMessage response)
		{
			if (_hasAdvancedToGame) {
				return;
			}
			_hasAdvancedToGame = true;

			Singleton<PackageManager>.Instance.RegisterPackageReporter(new AppPackageReporter());
			Singleton<PackageManager>.Instance.RegisterPackageManagerAssistant(new DefaultPackageManagerAssistant());
			Singleton<PackageManager>.Instance.StartDownloading();

			// The player's sound settings arrived with the login.
			Singleton<Belsavel.Audio.AudioController>.Instance.UpdateMusicVolumeWithUserSettings();
			Singleton<Belsavel.Audio.AudioController>.Instance.UpdateSFXVolumeWithUserSettings();

			SharedInit.AdvanceToGame();

			// A player with no progress on level 1 goes straight into it.
			if (new PreGameLoginScreenController().ShouldGoDirectlyIntoGame()) {
				TransitionToGame(1);
			}
			else {
				TransitionToMap(0);
			}
		}

		private void HandleOnLoginError(IAPIRequest request, ResponseMessage response)
		{
			_firstLoginFailed = true;
		}

		/// <summary>
		/// Until the first login succeeds there is nothing to show, so it is tried again. Login
		/// refuses to start during the first second after launch and while one is in flight, so it
		/// is asked every second, and again a while after a failure.
		/// </summary>
		private IEnumerator LogIn()
		{
			while (!_hasAdvancedToGame) {
				Singleton<LoginController>.Instance.Login();
				yield return new WaitForSeconds(1f);
				if (_firstLoginFailed) {
					_firstLoginFailed = false;
					yield return new WaitForSeconds(firstLoginRetryDelay);
				}
			}
		}

		#endregion

		#region States

		public void TransitionToMap(int levelId)
		{
			_levelId = levelId;
			_gameActive = false;
			_mapSetUp = false;
			CleanupLevelBoosts();
			Singleton<BoostController>.Instance.ClearAllBoosts();
			_animator.Play(ApplicationStateBehaviourMap.stateName);
		}

		/// <summary>
		/// A regionId of 0 keeps the region of the last level played.
		/// </summary>
		public void TransitionToGame(int levelId, int regionId = 0)
		{
			_levelId = levelId;
			if (regionId != 0) {
				_regionId = regionId;
			}
			_gameActive = true;
			_gameSetUp = false;
			_animator.Play(ApplicationStateBehaviourGame.stateName);
		}

		public bool IsGameActive()
		{
			return _gameActive;
		}

		/// <summary>
		/// Shown once the loading screen covers the screen: the map replaces the level.
		/// </summary>
		public void SetupMap()
		{
			if (_background != null) {
				_background.gameObject.SetActive(false);
			}
			if (_worldMapRegions == null) {
				_worldMapRegions = Instantiate(Resources.Load<GameObject>(worldMapPrefabName)).GetComponent<WorldMapRegionsController>();
				// The map's NoticeManager shows the server's display notices over the map.
				_worldMapRegions.gameObject.AddComponent<Belsavel.DisplayNotice.NoticeManager>();
			}
			_worldMapRegions.gameObject.SetActive(true);
			_worldMapRegions.MapIsActive = true;

			WorldMapViewController.Present(new WorldMapViewController());
			_mapSetUp = true;
		}

		/// <summary>
		/// Runs while the loading screen shows; it ends when the map's regions are loaded.
		/// </summary>
		public IEnumerator WorldMapLoadCompletionCoroutine()
		{
			while (!_mapSetUp) {
				yield return null;
			}
			// A map made by SetupMap reads the level hierarchy in its Start, at the next frame.
			yield return null;
			_worldMapRegions.LoadLevel(_levelId);
			yield return _worldMapRegions.StartCoroutine(_worldMapRegions.LoadingCompleted());
			PerformanceTracker.PerfTracker.EndTrackingKey(SharedTrackingKeys.kStartupTrackingKey);
		}

		/// <summary>
		/// Called when the loading screen is gone: centres the map on the level to select.
		/// </summary>
		public void OpenLevelOnMap(bool openDialog)
		{
			if (_levelId > 0) {
				_worldMapRegions.OpenLevel(_levelId, openDialog);
			}
			// The first time the map is up after login, the social prompt of the app's start, by
			// its own rules.
			if (!_appStartDialogShown) {
				_appStartDialogShown = true;
				AppFacebookHelper.Instance.ShowAppStartDialog();
			}
		}

		/// <summary>
		/// Sets the puzzle up for the level given to TransitionToGame.
		/// </summary>
		public void SetupGame()
		{
			if (_worldMapRegions != null) {
				_worldMapRegions.MapIsActive = false;
				_worldMapRegions.gameObject.SetActive(false);
			}
			if (_background == null) {
				_background = Instantiate(Resources.Load<GameObject>(gamePrefabName)).GetComponent<AppBackgroundController>();
			}
			_background.gameObject.SetActive(true);
			_background.SetupForRegion(_regionId);

			AppLevelDataMessage levelData = Singleton<AppLevelDataDictionary>.Instance[_levelId];
			Singleton<AppGameController>.Instance.SetupForLevel(levelData);
			Singleton<BoostController>.Instance.ApplyPreGameBoosts();
			SetupLevelBoosts(levelData);
			_gameSetUp = true;
		}

		/// <summary>
		/// The level's boosts bar, of its in-game items, as the start dialog has a row of the
		/// pre-game ones: a boost held is used from it, one lacking is bought there.
		/// </summary>
		private void SetupLevelBoosts(AppLevelDataMessage levelData)
		{
			CleanupLevelBoosts();
			_levelBoosts = new BoostsViewController {
				boostsHolder = GameObject.FindGameObjectWithTag(BOOSTS_HOLDER_TAG),
				boostPurchaseViewPrefabName = "BoostInGamePurchaseView",
				boostViewPrefabName = "PuzzleBoostView",
				itemIds = levelData.inGameItemIds,
				inLevel = true
			};
			BoostsViewController.Present(_levelBoosts);
			Singleton<BoostController>.Instance.OnBoostsUpdatedEvent += _levelBoosts.OnBoostsUpdatedCallback;
		}

		private void CleanupLevelBoosts()
		{
			if (_levelBoosts != null) {
				Singleton<BoostController>.Instance.OnBoostsUpdatedEvent -= _levelBoosts.OnBoostsUpdatedCallback;
				_levelBoosts.Cleanup();
				_levelBoosts = null;
			}
		}

		/// <summary>
		/// Runs while the loading screen shows; it ends once the level is set up.
		/// </summary>
		public IEnumerator GameLoadCompletionCoroutine()
		{
			while (!_gameSetUp) {
				yield return null;
			}
		}

		#endregion
	}
}
