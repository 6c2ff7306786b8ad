// Stand-in for the Unity engine's player: it does the player's part and no more. It ships the game's
// Resources, starts the game-server stand-in in this process unless the settings name another
// server, creates the first scene's GameObjects (the Animator with the app's states Init, Map and
// Game, and the game's ApplicationController), runs frames, and reads commands that stand for the
// player's screen and fingers from standard input or a script file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Belsavel.Core.Initialization;
using Belsavel.Core.Protobuf;
using Belsavel.Game;
using Belsavel.Game.UI;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PlayerStandIn
{
	public static class Program
	{
		const string Usage =
			"usage: Player [--script FILE]\n" +
			"commands, one a line (a PATH with spaces is quoted: \"A/B C\"):\n" +
			"  wait SECONDS                        run frames (30 a second of game time)\n" +
			"  tree [PATH]                         print the active hierarchy under PATH\n" +
			"  tap PATH                            a finger down and up on the object at PATH\n" +
			"  send PATH Component.Method [ARG...] call a handler as a persistent UnityEvent would\n" +
			"  hold PATH                           a finger held on the object, then lifted\n" +
			"  drag PATH PATH|X,Y,Z                a finger moved from the object to another (or a world point)\n" +
			"  pinch SCALE                         two fingers moved apart (SCALE > 1) or together\n" +
			"  pos PATH                            the object's world position\n" +
			"  pause | resume                      the app goes to or comes back from the background\n" +
			"  key escape                          the Android back key\n" +
			"  quit";

		public static int Main(string[] args)
		{
			// The engine's clock (Time.realtimeSinceStartup) starts with the player, before the
			// first scene loads.
			PlayerLoop.FrameRate = 30;

			TextReader commands = Console.In;
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--script" && i + 1 < args.Length) {
					commands = new StreamReader(args[++i]);
				}
				else {
					Console.Error.WriteLine(Usage);
					return 2;
				}
			}

			RegisterResources(Path.Combine(AppContext.BaseDirectory, "Resources"));
			GameServer server = StartGame();
			try {
				string line;
				while ((line = commands.ReadLine()) != null) {
					line = line.Trim();
					if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) {
						continue;
					}
					Console.WriteLine("> " + line);
					if (!Run(line) || PlayerLoop.QuitRequested) {
						break;
					}
				}
			}
			finally {
				// Quitting destroys the scene, so components write what they keep on disk.
				PlayerLoop.Reset();
				if (server != null) {
					server.Stop();
				}
			}
			return 0;
		}

		/// <summary>
		/// Everything up to the first frame once the Resources are registered: the server stand-in
		/// and the first scene.
		/// </summary>
		public static GameServer StartGame()
		{
			Resources.Register(AppGameController.BOARD_CONTROLLER_TAG, new RuntimeAnimatorController(AppGameController.BOARD_CONTROLLER_TAG, DeclareBoardStates));
			Resources.Register("CraftStateMachine", new RuntimeAnimatorController("CraftStateMachine", DeclareCraftStates));
			Resources.Register("CitizenStateMachine", new RuntimeAnimatorController("CitizenStateMachine", DeclareNPCStates));
			RegisterPuzzleScenery();
			RegisterBoostViews();
			RegisterSettingsDialog();

			GameServer server = null;
			string apiUrl = AppConfig.Instance.ApiConnectUrl;
			if (!string.IsNullOrEmpty(apiUrl) && new Uri(apiUrl).IsLoopback) {
				server = new GameServer(apiUrl);
				server.Start();
			}
			else {
				Debug.Log("Game server: " + apiUrl);
			}
			RegisterMapRegions(server != null ? server.Data : GameData.Load(GameServer.DefaultDataFolder));

			CreateFirstScene();
			return server;
		}

		/// <summary>
		/// Each file under the folder loads by its path without extension, as a TextAsset.
		/// </summary>
		public static void RegisterResources(string folder)
		{
			if (!Directory.Exists(folder)) {
				return;
			}
			foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) {
				string relative = Path.GetRelativePath(folder, file).Replace('\\', '/');
				string name = relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
				Resources.Register(name, new TextAsset(File.ReadAllBytes(file)));
			}
		}

		/// <summary>
		/// The first scene: the main camera, and one GameObject with the app's Animator (its
		/// controller asset is not in the project, so its states are declared here) and the
		/// ApplicationController.
		/// </summary>
		public static ApplicationController CreateFirstScene()
		{
			// The scene's camera, through which touches on the screen reach the world (the board):
			// above the board's near edge, looking down at it.
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 20, -20);
			camera.transform.rotation = Quaternion.Euler(45, 0, 0);
			camera.AddComponent<Camera>();
			// Its rig over the board: the raycaster whose mask the board's edit modes swap, and the
			// state machine that the ground's touches pan and zoom, starting in free locomotion.
			camera.AddComponent<PhysicsRaycaster>();
			Belsavel.CameraTools.CameraController cameraController = camera.AddComponent<Belsavel.CameraTools.CameraController>();
			cameraController.StartingState = camera.AddComponent<Belsavel.CameraTools.CameraStatePlaneLocomotion>();
			camera.AddComponent<Belsavel.CameraTools.CameraStateCenter>();
			camera.AddComponent<Belsavel.CameraTools.CameraStateAnimateTo>();
			GameObject ground = new GameObject("Ground");
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.AddComponent<BoxCollider>().size = new Vector3(1000f, 0f, 1000f);
			ground.AddComponent<Belsavel.CameraTools.CameraInputHandler>()._cameraController = cameraController;
			// The screen's touches, as events for the ground and the views.
			new GameObject("TouchInput").AddComponent<Belsavel.InputHandling.TouchInput>();

			// The scene's DownloadManager, whose base URL setting replaces ContentUrl (https on the
			// settings' Host): with the server on this machine, the server stand-in's content files.
			string apiUrl = AppConfig.Instance.ApiConnectUrl;
			if (!string.IsNullOrEmpty(apiUrl) && new Uri(apiUrl).IsLoopback) {
				new GameObject("DownloadManager").AddComponent<Belsavel.Core.DownloadManager>().BaseUrl = new Uri(new Uri(apiUrl), "content").ToString();
			}

			GameObject go = new GameObject("ApplicationController");
			Animator animator = go.AddComponent<Animator>();
			animator.AddState(ApplicationStateBehaviourInit.stateName, ScriptableObject.CreateInstance<ApplicationStateBehaviourInit>());
			animator.AddState(ApplicationStateBehaviourMap.stateName, ScriptableObject.CreateInstance<ApplicationStateBehaviourMap>());
			animator.AddState(ApplicationStateBehaviourGame.stateName, ScriptableObject.CreateInstance<ApplicationStateBehaviourGame>());
			ApplicationController app = go.AddComponent<ApplicationController>();
			CreateBoardScene();
			return app;
		}

		/// <summary>
		/// The city board's scene objects, which nothing in the game creates or loads (its scene is
		/// not in the project): the board features at the origin, set up as their inspector fields
		/// would be before they wake. Its cell prefab: the game's Cell (AppCell) with its box collider, item, pivot and tap and edit handlers.
		/// </summary>
		static void CreateBoardScene()
		{
			// The board's game modes start in LocalBoardMode, where items are lifted, and leaving
			// an edit mode with no earlier mode comes back to it.
			GameObject modes = new GameObject("GameModeManager");
			modes.SetActive(false);
			modes.AddComponent<Belsavel.GameModes.GameModeManager>().initialGameMode = new TypeReferences.ClassTypeReference(typeof(Belsavel.CellBoard.LocalBoardMode));
			modes.SetActive(true);

			GameObject cellPrefab = new GameObject("Cell");
			cellPrefab.AddComponent<BoxCollider>();
			Belsavel.CellBoard.Cell cell = cellPrefab.AddComponent<Belsavel.Game.AppCell>();
			cell.item = new GameObject("Item").AddComponent<Belsavel.CellBoard.CellItem>();
			cell.item.transform.SetParent(cellPrefab.transform, false);
			cell.pivot = new GameObject("Pivot").transform;
			cell.pivot.SetParent(cellPrefab.transform, false);
			// Tapped, held and lifted into edit mode, a new cell as well: it has no item behaviours
			// until it is on the board. Its edit handler adds what it asks (the tap outside that
			// leaves the mode, the design-mode handler).
			cellPrefab.AddComponent<Belsavel.InputHandling.TappableObject>();
			cellPrefab.AddComponent<Belsavel.CellBoard.CellEditModeHandler>();
			Resources.Register("Cell", cellPrefab);

			// The server stand-in's wall tiles, whose prefabs hold a WallBlock with no decoration
			// yet (a blank placeholder would fill that slot with a blank one).
			foreach (string wallTile in new[] { "item_901", "item_902" }) {
				GameObject wall = new GameObject(wallTile);
				wall.AddComponent<BoxCollider>();
				wall.AddComponent<Belsavel.CellBoard.WallBlock>();
				Resources.Register(wallTile, wall);
			}

			GameObject board = new GameObject("Board");
			board.SetActive(false);
			Belsavel.CellBoard.BoardManager boardManager = board.AddComponent<Belsavel.CellBoard.BoardManager>();
			boardManager.cellPrefab = cellPrefab;
			boardManager.cellMessageType = new TypeReferences.ClassTypeReference(typeof(Belsavel.CellBoard.CellMessage));
			board.AddComponent<Belsavel.CellBoard.BoardGround>();
			board.AddComponent<Belsavel.CellBoard.BoardWallFeature>();
			Belsavel.CellBoard.BoardExpansionFeature expansions = board.AddComponent<Belsavel.CellBoard.BoardExpansionFeature>();
			expansions.expansionSignPrefabName = "ExpansionSign";
			expansions.featureModelType = new TypeReferences.ClassTypeReference(typeof(Belsavel.CellBoard.BoardExpansionFeatureModel));
			expansions.expansionBehaviourType = new TypeReferences.ClassTypeReference(typeof(Belsavel.Game.AppExpansionBehaviour));
			Resources.Register("ExpansionStateMachine", new RuntimeAnimatorController("ExpansionStateMachine", DeclareExpansionStates));
			board.AddComponent<Belsavel.CellBoard.BoardPathfinder>();
			board.AddComponent<Belsavel.CellBoard.CellRegistry>();
			board.AddComponent<Belsavel.CellBoard.BoardStorageManager>();
			board.AddComponent<Belsavel.CellBoard.BackgroundSceneManager>();
			board.AddComponent<Belsavel.CellBoard.NPCs.BoardCitizens>();
			board.SetActive(true);

			// The citizens' waypoints, placed on the board as a scene's would be: one at each end of
			// their walk, on free ground.
			CreateWaypoint(board, Belsavel.CellBoard.NPCs.NPCWaypointType.Start, Vector3.zero);
			CreateWaypoint(board, Belsavel.CellBoard.NPCs.NPCWaypointType.End, new Vector3(0, 0, 5));
		}

		/// <summary>
		/// The expansion signs' animator controller (not in the project either): Idle, Expanding
		/// and Cleanup, moved between by the parameters that ExpansionBehaviour sets
		/// (ExpansionUnlocked once started, ExpansionTimerFinished once over).
		/// </summary>
		static void DeclareExpansionStates(Animator animator)
		{
			animator.AddState("Idle");
			animator.AddState("Expanding", ScriptableObject.CreateInstance<Belsavel.Expansion.ExpansionExpandingState>());
			animator.AddState("Cleanup", ScriptableObject.CreateInstance<Belsavel.Expansion.ExpansionCleanupState>());
			animator.AddTransition("Idle", "Expanding", "ExpansionUnlocked");
			animator.AddTransition("Expanding", "Cleanup", "ExpansionTimerFinished");
		}

		/// <summary>A waypoint of the board's scene: its kind is set, as the inspector's is, before it wakes and registers.</summary>
		static void CreateWaypoint(GameObject board, Belsavel.CellBoard.NPCs.NPCWaypointType type, Vector3 position)
		{
			GameObject go = new GameObject("Waypoint" + type);
			go.SetActive(false);
			go.transform.SetParent(board.transform, false);
			go.transform.localPosition = position;
			go.AddComponent<Belsavel.CellBoard.NPCs.NPCWaypoint>().waypointType = type;
			go.SetActive(true);
		}

		/// <summary>
		/// The puzzle level's scenery prefab (ApplicationController's gamePrefabName): its
		/// background, and the level's camera, which looks at the puzzle board face on and is the
		/// main camera while the level's scenery is active.
		/// </summary>
		static void RegisterPuzzleScenery()
		{
			GameObject scenery = new GameObject("PuzzleGame");
			GameObject background = new GameObject("Background");
			background.transform.SetParent(scenery.transform, false);
			scenery.AddComponent<AppBackgroundController>().backgroundRenderer = background.AddComponent<MeshRenderer>();
			GameObject camera = new GameObject("Puzzle Camera");
			camera.tag = "MainCamera";
			camera.transform.SetParent(scenery.transform, false);
			camera.transform.localPosition = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
			AddBoostsHolder(scenery);
			Resources.Register("PuzzleGame", scenery);
		}

		/// <summary>
		/// The level's boosts bar on the puzzle scenery: a holder on its own screen-space canvas at the
		/// screen's left edge, beside the board, which the level's boosts load onto; and the board
		/// background that shows a boost waiting for its tile.
		/// </summary>
		static void AddBoostsHolder(GameObject scenery)
		{
			scenery.transform.Find("Background").gameObject.tag = "BoardBackground";
			GameObject holder = new GameObject("BoostsHolder", typeof(RectTransform));
			holder.tag = ApplicationController.BOOSTS_HOLDER_TAG;
			holder.transform.SetParent(scenery.transform, false);
			holder.transform.localPosition = new Vector3(160, Screen.height / 2f, 0);
			holder.AddComponent<Canvas>();
		}

		/// <summary>
		/// The boost views that the boosts rows (the start dialog's, a level's bar) load: blank
		/// placeholders carrying the view each is, its fields filled with blank children. The
		/// pre-game purchase view buys for the level to come, the in-level one for the level in play.
		/// </summary>
		static void RegisterBoostViews()
		{
			RegisterView<BoostView>("PuzzleBoostView");
			RegisterView<BoostPurchaseView>("BoostPreGamePurchaseView").preGamePurchase = true;
			RegisterView<BoostPurchaseView>("BoostInGamePurchaseView");
		}

		/// <summary>
		/// The settings dialog's prefab: its toggles click on and off when touched and its buttons
		/// click, with the clips set as its inspector would set them.
		/// </summary>
		static void RegisterSettingsDialog()
		{
			SettingsView settings = RegisterView<SettingsView>("SettingsDialog");
			foreach (UnityEngine.UI.Toggle toggle in settings.GetComponentsInChildren<UnityEngine.UI.Toggle>(true)) {
				Belsavel.Audio.AudioToggleClick click = toggle.gameObject.AddComponent<Belsavel.Audio.AudioToggleClick>();
				click.ToggleOnSFX = "sfx_toggle_on.wav";
				click.ToggleOffSFX = "sfx_toggle_off.wav";
			}
			foreach (UnityEngine.UI.Button button in settings.GetComponentsInChildren<UnityEngine.UI.Button>(true)) {
				button.gameObject.AddComponent<Belsavel.Audio.AudioButtonClick>().AudioFileName = "sfx_button_click.wav";
			}
		}

		/// <summary>The blank placeholder of the name, asked for the view (which it then carries).</summary>
		static T RegisterView<T>(string prefabName) where T : Component
		{
			GameObject view = Resources.Load<GameObject>(prefabName);
			Resources.Register(prefabName, view);
			return view.GetComponent<T>();
		}

		/// <summary>
		/// The world map's region prefabs (WorldMapRegionNN, which the map loads by region id), as the
		/// level data laid out: each region holds a node tagged as a level node for each of its
		/// levels, the lowest first, and, beside each of its levels that the vignettes data names,
		/// a vignette tagged as one, with the speech bubbles its script speaks through and the
		/// invisible button in front of it.
		/// </summary>
		static void RegisterMapRegions(GameData data)
		{
			ProtobufMessage model;
			var levels = data.Models.TryGetValue("LevelDatas", out model) ? model as Belsavel.Levels.LevelDataDictionaryMessage : null;
			var vignettes = data.Models.TryGetValue("WorldMapVignettes", out model) ? model as WorldMapVignetteDictionaryMessage : null;
			if (levels == null) {
				return;
			}
			var regionLevelIds = new SortedDictionary<int, List<int>>();
			foreach (KeyValuePair<int, object> level in levels.data) {
				var levelData = level.Value as Belsavel.Levels.ILevelDataMessage;
				if (levelData == null) {
					continue;
				}
				List<int> levelIds;
				if (!regionLevelIds.TryGetValue(levelData.LevelData.regionId, out levelIds)) {
					regionLevelIds[levelData.LevelData.regionId] = levelIds = new List<int>();
				}
				levelIds.Add(level.Key);
			}

			float height = WorldMapRegionsController.LEVEL_REGION_HEIGHT;
			foreach (KeyValuePair<int, List<int>> region in regionLevelIds) {
				string name = WorldMapRegionsController.SORTING_LAYER_NAME + region.Key.ToString("00");
				// A prefab from the start, so that what it holds does not wake in the scene.
				GameObject prefab = new GameObject(name);
				Resources.Register(name, prefab);
				region.Value.Sort();
				for (int i = 0; i < region.Value.Count; i++) {
					Vector3 position = new Vector3(0, height * (i + 1) / (region.Value.Count + 1) - height / 2, 0);
					GameObject node = new GameObject("LevelNode" + (i + 1));
					node.tag = WorldMapRegionsController.LEVEL_NODE_TAG;
					node.transform.SetParent(prefab.transform, false);
					node.transform.localPosition = position;
					WorldMapVignetteMessage vignette;
					if (vignettes != null && vignettes.data.TryGetValue(region.Value[i], out vignette)) {
						AddVignette(prefab, region.Value[i], vignette, position + new Vector3(300, 0, 0));
					}
				}
			}
		}

		static void AddVignette(GameObject region, int levelId, WorldMapVignetteMessage message, Vector3 position)
		{
			GameObject go = new GameObject("Vignette" + levelId);
			go.tag = WorldMapRegionsController.LEVEL_VIGNETTE_TAG;
			go.transform.SetParent(region.transform, false);
			go.transform.localPosition = position;
			WorldMapVignetteController vignette = go.AddComponent<WorldMapVignetteController>();
			vignette.levelId = levelId;
			GameObject button = new GameObject("InvisibleButton");
			button.transform.SetParent(go.transform, false);
			vignette.invisibleButton = button.AddComponent<UnityEngine.UI.Button>();
			// A bubble for each character the script has speak (positions from 0, at most 5).
			int characters = message.scripts == null || message.scripts.Count == 0 ? 0 : Math.Min(5, message.scripts.Max(script => script.characterPosition) + 1);
			var bubbles = new WorldMapSpeechBubble[5];
			for (int i = 0; i < characters; i++) {
				GameObject bubble = new GameObject("SpeechBubble" + (i + 1), typeof(RectTransform));
				bubble.transform.SetParent(go.transform, false);
				bubbles[i] = bubble.AddComponent<WorldMapSpeechBubble>();
				GameObject text = new GameObject("Text", typeof(RectTransform));
				text.transform.SetParent(bubble.transform, false);
				text.AddComponent<UnityEngine.UI.Text>();
				bubbles[i].bubbleText = text.AddComponent<Belsavel.UI.FontController>();
			}
			vignette.speechBubble1 = bubbles[0];
			vignette.speechBubble2 = bubbles[1];
			vignette.speechBubble3 = bubbles[2];
			vignette.speechBubble4 = bubbles[3];
			vignette.speechBubble5 = bubbles[4];
		}

		/// <summary>
		/// The puzzle board's animator controller (not in the project either): its states, which
		/// the board's controller and the states themselves move between by name.
		/// </summary>
		static void DeclareBoardStates(Animator animator)
		{
			animator.AddState(AppBoardStateIdle.stateName, ScriptableObject.CreateInstance<AppBoardStateIdle>());
			animator.AddState(AppBoardStateSwapping.stateName, ScriptableObject.CreateInstance<AppBoardStateSwapping>());
			animator.AddState(AppBoardStateMatching.stateName, ScriptableObject.CreateInstance<AppBoardStateMatching>());
			animator.AddState(AppBoardStateSpecialSwap.stateName, ScriptableObject.CreateInstance<AppBoardStateSpecialSwap>());
			animator.AddState(AppBoardStateSplitting.stateName, ScriptableObject.CreateInstance<AppBoardStateSplitting>());
			animator.AddState(AppBoardStateRemoving.stateName, ScriptableObject.CreateInstance<AppBoardStateRemoving>());
			animator.AddState(AppBoardStateFalling.stateName, ScriptableObject.CreateInstance<AppBoardStateFalling>());
			animator.AddState(AppBoardStateSpread.stateName, ScriptableObject.CreateInstance<AppBoardStateSpread>());
			animator.AddState(AppBoardStateEndGameBonus.stateName, ScriptableObject.CreateInstance<AppBoardStateEndGameBonus>());
		}

		/// <summary>
		/// The craft cells' animator controller (not in the project either): Idle, Crafting,
		/// ReadyToHarvest and ReadyToCollect, moved between by the parameters that CraftCellBehaviour
		/// and the Crafting state set (CraftId, CraftMaturityReached, SecondaryItemId).
		/// </summary>
		static void DeclareCraftStates(Animator animator)
		{
			animator.AddState("Idle", ScriptableObject.CreateInstance<Belsavel.Crafting.CraftIdleState>());
			animator.AddState("Crafting", ScriptableObject.CreateInstance<Belsavel.Crafting.CraftCraftingState>());
			animator.AddState("ReadyToHarvest", ScriptableObject.CreateInstance<Belsavel.Crafting.CraftReadyToHarvestState>());
			animator.AddState("ReadyToCollect", ScriptableObject.CreateInstance<Belsavel.Crafting.CraftReadyToCollectState>());
			animator.AddTransition("Idle", "ReadyToCollect", "SecondaryItemId");
			animator.AddTransition("Idle", "Crafting", "CraftId");
			animator.AddTransition("Crafting", "ReadyToHarvest", "CraftMaturityReached");
			animator.AddTransition("ReadyToHarvest", "ReadyToCollect", "SecondaryItemId");
			animator.AddTransition("ReadyToCollect", "Idle", "SecondaryItemId", 0);
		}

		/// <summary>
		/// The citizens' animator controller (not in the project either): they walk to the Start
		/// waypoint, then to the End one and back, each state moving on when the NPC arrives
		/// (the ArrivedToDestination trigger of the navigation listener).
		/// </summary>
		static void DeclareNPCStates(Animator animator)
		{
			animator.AddState("WalkToStart", ScriptableObject.CreateInstance<Belsavel.CellBoard.NPCs.NPCNavigationListenerStateMachineBehaviour>(), WalkTo(Belsavel.CellBoard.NPCs.NPCWaypointType.Start));
			animator.AddState("WalkToEnd", ScriptableObject.CreateInstance<Belsavel.CellBoard.NPCs.NPCNavigationListenerStateMachineBehaviour>(), WalkTo(Belsavel.CellBoard.NPCs.NPCWaypointType.End));
			animator.AddTransition("WalkToStart", "WalkToEnd", Belsavel.CellBoard.NPCs.NPCNavigationListenerStateMachineBehaviour.kArrivedToDestinationParameter);
			animator.AddTransition("WalkToEnd", "WalkToStart", Belsavel.CellBoard.NPCs.NPCNavigationListenerStateMachineBehaviour.kArrivedToDestinationParameter);
		}

		static Belsavel.CellBoard.NPCs.NavigateToWaypointStateMachineBehaviour WalkTo(Belsavel.CellBoard.NPCs.NPCWaypointType destination)
		{
			var walk = ScriptableObject.CreateInstance<Belsavel.CellBoard.NPCs.NavigateToWaypointStateMachineBehaviour>();
			walk.destinationType = destination;
			return walk;
		}

		/// <summary>
		/// Runs one command; false for quit.
		/// </summary>
		public static bool Run(string line)
		{
			line = line.Trim();
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			List<string> words = Words(rest);
			try {
				switch (command) {
					case "wait":
						PlayerLoop.RunSeconds(float.Parse(words[0], CultureInfo.InvariantCulture));
						break;
					case "tree":
						Console.Write(Tree(rest.Length > 0 ? OnePath(rest, words) : null));
						break;
					case "tap":
						Tap(Find(OnePath(rest, words)));
						break;
					case "hold":
						Hold(Find(OnePath(rest, words)));
						break;
					case "drag":
						Vector3 point;
						if (TryParsePoint(words[1], out point)) {
							Drag(Find(words[0]), point);
						}
						else {
							Drag(Find(words[0]), Find(words[1]));
						}
						break;
					case "pinch":
						Pinch(float.Parse(words[0], CultureInfo.InvariantCulture));
						break;
					case "pos":
						Console.WriteLine(Find(OnePath(rest, words)).transform.position.ToString());
						break;
					case "send":
						Send(Find(words[0]), words[1], words.Skip(2).ToArray());
						PlayerLoop.RunFrame();
						break;
					case "pause":
					case "resume":
						PlayerLoop.Pause(command == "pause");
						PlayerLoop.RunFrame();
						break;
					case "key":
						if (words.Count < 1 || words[0] != "escape") {
							throw new ArgumentException("only \"key escape\" is known");
						}
						PlayerLoop.PressKey(KeyCode.Escape);
						PlayerLoop.RunFrame();
						break;
					case "quit":
						return false;
					default:
						throw new ArgumentException("unknown command\n" + Usage);
				}
			}
			catch (Exception e) when (!(e is OutOfMemoryException)) {
				Console.WriteLine("! " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
			}
			return true;
		}

		/// <summary>The words of a command line: split on spaces, a quoted one ("A B") kept whole.</summary>
		static List<string> Words(string text)
		{
			var words = new List<string>();
			int i = 0;
			while (i < text.Length) {
				if (char.IsWhiteSpace(text[i])) {
					i++;
				}
				else if (text[i] == '"') {
					int end = text.IndexOf('"', i + 1);
					if (end < 0) {
						throw new ArgumentException("no closing quote in " + text);
					}
					words.Add(text.Substring(i + 1, end - i - 1));
					i = end + 1;
				}
				else {
					int end = i;
					while (end < text.Length && !char.IsWhiteSpace(text[end])) {
						end++;
					}
					words.Add(text.Substring(i, end - i));
					i = end;
				}
			}
			return words;
		}

		/// <summary>A command's one PATH: quoted, or else the rest of the line.</summary>
		static string OnePath(string rest, List<string> words)
		{
			return rest.StartsWith("\"", StringComparison.Ordinal) ? words[0] : rest;
		}

		static GameObject Find(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null) {
				throw new ArgumentException("no active object at " + path);
			}
			return go;
		}

		/// <summary>
		/// The active hierarchy under path (every root without one): names, components, texts and
		/// toggles, and where each world object stands.
		/// </summary>
		public static string Tree(string path)
		{
			var text = new StringBuilder();
			if (path != null) {
				Print(Find(path).transform, 0, text);
			}
			else {
				foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) {
					Print(root, 0, text);
				}
			}
			return text.ToString();
		}

		static void Print(Transform transform, int depth, StringBuilder text)
		{
			GameObject go = transform.gameObject;
			if (!go.activeInHierarchy) {
				return;
			}
			text.Append(' ', depth * 2).Append(go.name);
			var components = new List<string>();
			foreach (Component component in go.GetComponents<Component>()) {
				if (component == null || component is Transform) {
					continue;
				}
				string description = component.GetType().Name;
				string shown = Shown(component);
				components.Add(shown == null ? description : description + " " + shown);
			}
			if (components.Count > 0) {
				text.Append(" [").Append(string.Join(", ", components)).Append(']');
			}
			// Where a world object stands (a view's place is its layout).
			if (go.GetComponentInParent<Canvas>() == null) {
				text.Append(" at ").Append(transform.position.ToString());
			}
			text.AppendLine();
			for (int i = 0; i < transform.childCount; i++) {
				Print(transform.GetChild(i), depth + 1, text);
			}
		}

		/// <summary>
		/// What a component shows: its text, or whether it is on.
		/// </summary>
		static string Shown(Component component)
		{
			Type type = component.GetType();
			PropertyInfo textProperty = type.GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
			if (textProperty != null && textProperty.PropertyType == typeof(string) && textProperty.GetIndexParameters().Length == 0) {
				return "\"" + textProperty.GetValue(component) + "\"";
			}
			PropertyInfo isOn = type.GetProperty("isOn", BindingFlags.Public | BindingFlags.Instance);
			if (isOn != null && isOn.PropertyType == typeof(bool)) {
				return "isOn=" + isOn.GetValue(component);
			}
			return null;
		}

		#region Fingers

		/// <summary>Frames over which a finger moves from one point to the next.</summary>
		const int kMoveFrames = 10;

		/// <summary>Seconds a held finger stays down: of game time and of real time, as on a device.</summary>
		const float kHoldSeconds = 1f;

		/// <summary>
		/// A finger down and up on the object: the screen's touch at its point, its pointer handlers
		/// (buttons, toggles, views), then the mouse messages a tapped world object gets.
		/// </summary>
		public static void Tap(GameObject go)
		{
			Press(go, ScreenPoint(go), null, 0f);
		}

		/// <summary>A finger put on the object and held there (long enough for a long press), then lifted.</summary>
		public static void Hold(GameObject go)
		{
			Press(go, ScreenPoint(go), null, kHoldSeconds);
		}

		/// <summary>
		/// A finger put on the object, moved over frames to the screen point of another object,
		/// and lifted there: the touches, and the pointer's down, drag and up on the object pressed.
		/// </summary>
		public static void Drag(GameObject go, GameObject to)
		{
			Press(go, ScreenPoint(go), ScreenPoint(to), 0f);
		}

		/// <summary>The same, to the screen point of a world point.</summary>
		public static void Drag(GameObject go, Vector3 to)
		{
			Press(go, ScreenPoint(go), MainCamera.WorldToScreenPoint(to), 0f);
		}

		/// <summary>X,Y,Z: a world point.</summary>
		static bool TryParsePoint(string text, out Vector3 point)
		{
			string[] xyz = text.Split(',');
			point = Vector3.zero;
			return xyz.Length == 3 && float.TryParse(xyz[0], NumberStyles.Float, CultureInfo.InvariantCulture, out point.x)
				&& float.TryParse(xyz[1], NumberStyles.Float, CultureInfo.InvariantCulture, out point.y)
				&& float.TryParse(xyz[2], NumberStyles.Float, CultureInfo.InvariantCulture, out point.z);
		}

		/// <summary>
		/// Two fingers at the screen's centre, moved apart (scale above 1) or together until their
		/// distance is scale times what it was.
		/// </summary>
		public static void Pinch(float scale)
		{
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 half = new Vector2(Screen.height / 8f, 0f);
			Fingers(new[] { centre - half, centre + half }, new[] { centre - half * scale, centre + half * scale }, 0f, null);
		}

		static Camera MainCamera
		{
			get {
				Camera camera = Camera.main;
				if (camera == null) {
					throw new InvalidOperationException("no main camera");
				}
				return camera;
			}
		}

		/// <summary>Where the object is on the screen: a view's own point on the overlay canvas, a world object's through the main camera.</summary>
		static Vector2 ScreenPoint(GameObject go)
		{
			if (go.GetComponentInParent<Canvas>() != null) {
				return go.transform.position;
			}
			return MainCamera.WorldToScreenPoint(go.transform.position);
		}

		/// <summary>
		/// One finger down on the object at start, moved to end (if any), held there for
		/// holdSeconds and lifted, as an input module sends it: pointer down (and OnMouseDown) to
		/// the object pressed, a drag once the finger has moved, then pointer up, and a click
		/// (OnMouseUpAsButton) for a finger that did not move.
		/// </summary>
		static void Press(GameObject go, Vector2 start, Vector2? end, float holdSeconds)
		{
			var eventData = new PointerEventData(EventSystem.current) { position = start, pressPosition = start, pointerPress = go };
			bool dragged = false;
			Fingers(new[] { start }, end == null ? null : new[] { end.Value }, holdSeconds, (phase, position) => {
				eventData.delta = position - eventData.position;
				eventData.position = position;
				switch (phase) {
					case TouchPhase.Began:
						foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(go)) {
							handler.OnPointerDown(eventData);
						}
						go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
						break;
					case TouchPhase.Moved:
						if (!dragged) {
							dragged = true;
							foreach (IBeginDragHandler handler in Handlers<IBeginDragHandler>(go)) {
								handler.OnBeginDrag(eventData);
							}
						}
						foreach (IDragHandler handler in Handlers<IDragHandler>(go)) {
							handler.OnDrag(eventData);
						}
						break;
					case TouchPhase.Ended:
						foreach (IPointerUpHandler handler in Handlers<IPointerUpHandler>(go)) {
							handler.OnPointerUp(eventData);
						}
						if (dragged) {
							foreach (IEndDragHandler handler in Handlers<IEndDragHandler>(go)) {
								handler.OnEndDrag(eventData);
							}
						}
						else {
							foreach (IPointerClickHandler handler in Handlers<IPointerClickHandler>(go)) {
								handler.OnPointerClick(eventData);
							}
							go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
						}
						go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
						break;
				}
			});
		}

		/// <summary>
		/// Fingers on the screen, a frame each step: down at from, moved over frames to to (if
		/// any), held still for holdSeconds, lifted, and gone. The pointer hears each step of the
		/// first finger before its frame runs.
		/// </summary>
		static void Fingers(Vector2[] from, Vector2[] to, float holdSeconds, Action<TouchPhase, Vector2> pointer)
		{
			Vector2[] at = (Vector2[])from.Clone();
			Step(TouchPhase.Began, at, at, pointer);
			if (to != null) {
				for (int frame = 1; frame <= kMoveFrames; frame++) {
					Vector2[] next = new Vector2[at.Length];
					for (int i = 0; i < at.Length; i++) {
						next[i] = Vector2.Lerp(from[i], to[i], (float)frame / kMoveFrames);
					}
					Step(TouchPhase.Moved, at, next, pointer);
					at = next;
				}
			}
			var held = System.Diagnostics.Stopwatch.StartNew();
			float until = Time.time + holdSeconds;
			while (Time.time < until || held.Elapsed.TotalSeconds < holdSeconds) {
				Step(TouchPhase.Stationary, at, at, null);
			}
			Step(TouchPhase.Ended, at, at, pointer);
			PlayerLoop.SetTouches();
			PlayerLoop.RunFrame();
		}

		static void Step(TouchPhase phase, Vector2[] from, Vector2[] to, Action<TouchPhase, Vector2> pointer)
		{
			var touches = new Touch[to.Length];
			for (int i = 0; i < to.Length; i++) {
				touches[i] = new Touch { fingerId = i, position = to[i], deltaPosition = to[i] - from[i], phase = phase, tapCount = 1 };
			}
			PlayerLoop.SetTouches(touches);
			if (pointer != null) {
				pointer(phase, to[0]);
			}
			PlayerLoop.RunFrame();
		}

		#endregion

		static IEnumerable<T> Handlers<T>(GameObject go)
		{
			foreach (Component component in go.GetComponents<Component>()) {
				Behaviour behaviour = component as Behaviour;
				if (component is T && (behaviour == null || behaviour.isActiveAndEnabled)) {
					yield return (T)(object)component;
				}
			}
		}

		/// <summary>
		/// Calls Method on the object's component named Component (its class name) with the
		/// arguments, each converted to its parameter's type.
		/// </summary>
		public static void Send(GameObject go, string componentMethod, params string[] arguments)
		{
			int dot = componentMethod.LastIndexOf('.');
			if (dot <= 0) {
				throw new ArgumentException("expected Component.Method, got " + componentMethod);
			}
			string componentName = componentMethod.Substring(0, dot);
			string methodName = componentMethod.Substring(dot + 1);

			Component component = go.GetComponents<Component>().FirstOrDefault(c => c != null && (c.GetType().Name == componentName || c.GetType().FullName == componentName));
			if (component == null) {
				throw new ArgumentException(go.name + " has no component " + componentName);
			}

			MethodInfo method = null;
			for (Type t = component.GetType(); t != null && method == null; t = t.BaseType) {
				method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length);
			}
			if (method == null) {
				throw new ArgumentException(component.GetType().Name + " has no method " + methodName + " with " + arguments.Length + " argument(s)");
			}

			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[arguments.Length];
			for (int i = 0; i < arguments.Length; i++) {
				Type parameterType = parameters[i].ParameterType;
				values[i] = parameterType.IsEnum
					? Enum.Parse(parameterType, arguments[i])
					: parameterType == typeof(object) ? arguments[i] : Convert.ChangeType(arguments[i], parameterType, CultureInfo.InvariantCulture);
			}
			method.Invoke(component, values);
		}
	}
}
