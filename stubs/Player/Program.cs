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
using Belsavel.Game;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PlayerStandIn
{
	public static class Program
	{
		const string Usage =
			"usage: Player [--script FILE]\n" +
			"commands, one a line:\n" +
			"  wait SECONDS                      run frames (30 a second of game time)\n" +
			"  tree [PATH]                       print the active hierarchy under PATH\n" +
			"  tap PATH                          click the object at PATH\n" +
			"  send PATH Component.Method [ARG]  call a handler as a persistent UnityEvent would\n" +
			"  key escape                        the Android back key\n" +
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

			GameServer server = null;
			string apiUrl = AppConfig.Instance.ApiConnectUrl;
			if (!string.IsNullOrEmpty(apiUrl) && new Uri(apiUrl).IsLoopback) {
				server = new GameServer(apiUrl);
				server.Start();
			}
			else {
				Debug.Log("Game server: " + apiUrl);
			}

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
			// The scene's camera, through which touches on the screen reach the world (the board).
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// Its rig over the board: the raycaster whose mask the board's edit modes swap, and the
			// state machine that the ground's touches pan and zoom, starting in free locomotion.
			camera.AddComponent<PhysicsRaycaster>();
			Belsavel.CameraTools.CameraController cameraController = camera.AddComponent<Belsavel.CameraTools.CameraController>();
			cameraController.StartingState = camera.AddComponent<Belsavel.CameraTools.CameraStatePlaneLocomotion>();
			camera.AddComponent<Belsavel.CameraTools.CameraStateCenter>();
			camera.AddComponent<Belsavel.CameraTools.CameraStateAnimateTo>();
			GameObject ground = new GameObject("Ground");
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
		/// would be before they wake. Its cell prefab: the game's Cell (AppCell) with its box collider, item and pivot.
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
			expansions.expansionBehaviourType = new TypeReferences.ClassTypeReference(typeof(Belsavel.Expansion.ExpansionBehaviour));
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
			string[] words = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (words[0]) {
					case "wait":
						PlayerLoop.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "tree":
						Console.Write(Tree(words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : null));
						break;
					case "tap":
						Tap(Find(line.Substring(line.IndexOf(' ') + 1).Trim()));
						PlayerLoop.RunFrame();
						break;
					case "send":
						Send(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
						PlayerLoop.RunFrame();
						break;
					case "key":
						if (words.Length < 2 || words[1] != "escape") {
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
		/// toggles.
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

		/// <summary>
		/// A finger down and up on the object: its pointer handlers (buttons, toggles, views), then
		/// the mouse messages a tapped world object gets.
		/// </summary>
		public static void Tap(GameObject go)
		{
			var eventData = new PointerEventData(EventSystem.current);
			foreach (IPointerDownHandler handler in Handlers<IPointerDownHandler>(go)) {
				handler.OnPointerDown(eventData);
			}
			foreach (IPointerUpHandler handler in Handlers<IPointerUpHandler>(go)) {
				handler.OnPointerUp(eventData);
			}
			foreach (IPointerClickHandler handler in Handlers<IPointerClickHandler>(go)) {
				handler.OnPointerClick(eventData);
			}
			go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}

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
		/// argument, if any, converted to the method's parameter type.
		/// </summary>
		public static void Send(GameObject go, string componentMethod, string argument)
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

			int parameterCount = argument == null ? 0 : 1;
			MethodInfo method = null;
			for (Type t = component.GetType(); t != null && method == null; t = t.BaseType) {
				method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == parameterCount);
			}
			if (method == null) {
				throw new ArgumentException(component.GetType().Name + " has no method " + methodName + " with " + parameterCount + " argument(s)");
			}

			object[] arguments = new object[parameterCount];
			if (parameterCount == 1) {
				Type parameterType = method.GetParameters()[0].ParameterType;
				arguments[0] = parameterType.IsEnum
					? Enum.Parse(parameterType, argument)
					: parameterType == typeof(object) ? argument : Convert.ChangeType(argument, parameterType, CultureInfo.InvariantCulture);
			}
			method.Invoke(component, arguments);
		}
	}
}
