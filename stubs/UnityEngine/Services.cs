// Stand-in for the Unity engine's API (static services: Time, Debug, Application, Input, Screen, PlayerPrefs,
// Resources with blank placeholder prefabs, Physics, RectTransformUtility, GeometryUtility, Gizmos, Caching,
// SystemInfo, WWW, Social), written from the game's callers and the host API notes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)PlayerLoop.s_Clock.Elapsed.TotalSeconds; } }

		/// <summary>
		/// Each frame moves game time on by the fixed step the host's frame loop passes in, while
		/// Unity's deltaTime is the measured length of the last frame.
		/// </summary>
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		static readonly object s_Lock = new object();

		/// <summary>
		/// Always true in this stub; Unity gives false in a player that is not a development build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message) { Write(LogType.Log, message); }
		/// <summary>
		/// The context object is dropped here, while Unity uses it to point at that object from the
		/// console in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (PlayerLoop.EchoToConsole) {
				lock (s_Lock) Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
			}
			PlayerLoop.RaiseLog(type, text);
		}
	}

	public static class Application
	{
		static string s_PersistentDataPath;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// A fixed name in this stub, while Unity gives the name of the level actually loaded.
		/// </summary>
		public static string loadedLevelName { get { return "Main"; } }

		/// <summary>UNITY_PERSISTENT_DATA_PATH, else &lt;cwd&gt;/PersistentData (created on first use); see SetPersistentDataPath.</summary>
		public static string persistentDataPath
		{
			get {
				if (s_PersistentDataPath == null) {
					string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					s_PersistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData") : env);
				}
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
		}

		/// <summary>Host side (tests): another data folder; PlayerPrefs are read from it from then on.</summary>
		public static void SetPersistentDataPath(string path)
		{
			s_PersistentDataPath = path == null ? null : Path.GetFullPath(path);
			PlayerPrefs.Unload();
		}

		/// <summary>
		/// Only logs the address here; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		/// <summary>
		/// Only sets a flag for the host to read, while Unity shuts the player down.
		/// </summary>
		public static void Quit() { PlayerLoop.QuitRequested = true; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Simulated input: keys pressed and touches set by the host through PlayerLoop.PressKey / SetTouches.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		internal static Touch[] s_Touches = new Touch[0];

		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Down.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
		}

		internal static void EndFrame() { s_Down.Clear(); }
		internal static void Reset() { s_Down.Clear(); s_PendingKeys.Clear(); s_Touches = new Touch[0]; }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		/// <summary>
		/// True only in the frame the key was pressed, just like GetKeyDown, while Unity's GetKey
		/// stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		/// <summary>
		/// Always false in this stub; Unity reports the frame in which a key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		/// <summary>
		/// Mouse buttons never count as pressed and the pointer stays at the origin, while Unity
		/// reports the real mouse.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		/// <summary>Host side too: the simulated screen size.</summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	/// <summary>Kept in the file PlayerPrefs.txt under Application.persistentDataPath, written at each Set*/Delete*/Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static readonly object s_Lock = new object();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Unload() { lock (s_Lock) s_Values = null; }

		static Dictionary<string, object> Values
		{
			get {
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				string path = FilePath;
				if (!File.Exists(path)) return s_Values;
				foreach (string line in File.ReadAllLines(path)) {
					string[] p = line.Split(' ');
					if (p.Length != 3) continue;
					string key = Encoding.UTF8.GetString(Convert.FromBase64String(p[1]));
					if (p[0] == "i") s_Values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[0] == "f") s_Values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[0] == "s") s_Values[key] = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
				}
				return s_Values;
			}
		}

		/// <summary>
		/// Every change is written to disk at once, while Unity keeps changes in memory until Save
		/// or a normal quit.
		/// </summary>
		static void Set(string key, object value) { lock (s_Lock) { Values[key] = value; Write(); } }

		static T Get<T>(string key, T defaultValue)
		{
			lock (s_Lock) {
				object v;
				return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
			}
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values) {
				string k = Convert.ToBase64String(Encoding.UTF8.GetBytes(kv.Key));
				if (kv.Value is int) sb.Append("i ").Append(k).Append(' ').Append(((int)kv.Value).ToString(CultureInfo.InvariantCulture));
				else if (kv.Value is float) sb.Append("f ").Append(k).Append(' ').Append(((float)kv.Value).ToString("R", CultureInfo.InvariantCulture));
				else sb.Append("s ").Append(k).Append(' ').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)kv.Value)));
				sb.Append('\n');
			}
			string path = FilePath, tmp = path + ".tmp";
			File.WriteAllText(tmp, sb.ToString());
			File.Move(tmp, path, true);
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { lock (s_Lock) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_Lock) { if (Values.Remove(key)) Write(); } }
		public static void DeleteAll() { lock (s_Lock) { Values.Clear(); Write(); } }
		public static void Save() { lock (s_Lock) Write(); }
	}

	/// <summary>
	/// No assets ship: a name loads a host-registered asset (Register), else a blank placeholder, cached by name.
	/// GameObject/Component loads give a placeholder prefab (a template kept out of the scene); other types a blank instance.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		/// <summary>Host side: the asset a name loads. A GameObject becomes a prefab template (out of the scene).</summary>
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null && go.transform.parent == null && !go.m_IsTemplate) {
				if (go.activeInHierarchy) PlayerLoop.Deactivate(go);
				go.m_IsTemplate = true;
			}
			s_Registered[path] = asset;
		}

		internal static void ClearCache() { s_Cache.Clear(); }

		/// <summary>Untyped: a registered asset as it is; else the type the name's extension implies (".mat", ".png", ...), else a prefab.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (path != null && s_Registered.TryGetValue(path, out asset) && asset != null) return asset;
			return Load(path, TypeFromExtension(path));
		}

		static Type TypeFromExtension(string path)
		{
			switch ((Path.GetExtension(path ?? "") ?? "").ToLowerInvariant()) {
			case ".mat": return typeof(Material);
			case ".png": case ".jpg": case ".jpeg": case ".psd": case ".tga": return typeof(Sprite);
			case ".controller": return typeof(RuntimeAnimatorController);
			case ".txt": case ".bytes": case ".json": case ".xml": case ".csv": case ".pem": return typeof(TextAsset);
			case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
			}
			return typeof(GameObject);
		}

		internal static bool IsRegistered(Object asset) { return s_Registered.ContainsValue(asset); }

		/// <summary>A bundle's asset is found by its name with or without the extension: the registered one of the two.</summary>
		internal static string RegisteredName(string path)
		{
			string bare = Path.ChangeExtension(path, null);
			return !s_Registered.ContainsKey(path) && s_Registered.ContainsKey(bare) ? bare : path;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Object asset;
			if (s_Registered.TryGetValue(path, out asset) && asset != null) return AsType(asset, systemTypeInstance);
			bool wantsPrefab = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
			string key = (wantsPrefab ? "prefab:" : systemTypeInstance.FullName + ":") + path;
			// A name with nothing registered gives a blank placeholder, cached under its type and
			// name, while Unity's Resources.Load returns null for a missing asset; here only an
			// abstract type that is not a prefab gives null.
			if (!s_Cache.TryGetValue(key, out asset) || asset == null) {
				string name = Path.GetFileNameWithoutExtension(path);
				if (wantsPrefab) asset = Placeholders.CreatePrefab(name);
				else if (!systemTypeInstance.IsAbstract) { asset = (Object)Activator.CreateInstance(systemTypeInstance, true); asset.m_Name = name; }
				else return null;
				s_Cache[key] = asset;
			}
			return AsType(asset, systemTypeInstance);
		}

		static Object AsType(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		/// <summary>
		/// Unloads nothing in this stub, unlike Unity.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		/// <summary>
		/// Returns an operation without freeing anything, while Unity unloads the assets nothing
		/// refers to.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	/// <summary>Blank placeholder prefabs: they hand out asked-for components, and fill the unset serialized fields of added ones.</summary>
	internal static class Placeholders
	{
		const int kMaxDepth = 4;

		internal static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name, true, false);
			go.m_IsTemplate = true;
			go.m_IsPlaceholder = true;
			return go;
		}

		internal static bool CanAutoAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
		}

		/// <summary>
		/// Unset serialized fields of the game's components: GameObject/Component ones get blank children named after the field,
		/// asset ones (Sprite, Material, ...) blank assets; arrays, lists, strings and plain serializable classes empty values.
		/// The engine's own components only get their Transform/GameObject fields (a ScrollRect's content) and sprites.
		/// </summary>
		internal static void FillFields(Component c)
		{
			int depth = 0;
			// Counted within the placeholder only, so a prefab placed deep in the scene is filled too.
			for (Transform t = c.transform; t.m_Parent != null && t.gameObject.m_IsPlaceholder; t = t.m_Parent) depth++;
			foreach (FieldInfo f in Cloner.SerializedFields(c.GetType())) {
				Type ft = f.FieldType;
				bool isObjectField = ft == typeof(GameObject) || ft == typeof(Transform) || CanAutoAdd(ft);
				// An image of a prefab shows a sprite.
				if (f.DeclaringType.Assembly == typeof(Object).Assembly && !(isObjectField && typeof(Transform).IsAssignableFrom(ft)) && ft != typeof(Sprite)) continue;
				if (f.GetValue(c) != null) continue;
				object value = null;
				if (isObjectField) {
					if (depth >= kMaxDepth) continue;
					GameObject child = new GameObject(f.Name, true, false);
					child.m_IsPlaceholder = true;
					child.m_WasActive = c.gameObject.m_WasActive;
					child.transform.SetParentInternal(c.transform, false);
					if (ft == typeof(GameObject)) value = child;
					else value = child.GetComponent(ft);
				} else if (typeof(Object).IsAssignableFrom(ft)) {
					if (ft.IsAbstract || typeof(Component).IsAssignableFrom(ft) || ft == typeof(GameObject) || ft.ContainsGenericParameters) continue;
					Object asset = (Object)Cloner.CreateBlank(ft);
					asset.m_Name = f.Name;
					value = asset;
				} else if (ft == typeof(string)) {
					value = "";
				} else if (ft.IsArray) {
					value = Array.CreateInstance(ft.GetElementType(), 0);
				} else if (ft.IsGenericType) {
					value = Activator.CreateInstance(ft);
				} else if (!ft.IsValueType && !typeof(Events.UnityEventBase).IsAssignableFrom(ft)) {
					value = Cloner.CreateBlank(ft);
				}
				if (value != null) f.SetValue(c, value);
			}
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		/// <summary>
		/// Sphere casts and overlaps find nothing in this stub, while Unity tests them against the
		/// scene's colliders.
		/// </summary>
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }

		/// <summary>The nearest hit among the colliders of active objects on the layers of the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		/// <summary>Every hit, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Object.FindObjectsOfType<Collider>()) {
				RaycastHit hit;
				if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world;
			localPoint = Vector2.zero;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}

		/// <summary>Without a camera the screen point is the world point (an overlay canvas).</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			if (cam != null) worldPoint.z = rect.position.z;
			return true;
		}
	}

	public static class GeometryUtility
	{
		/// <summary>
		/// No planes at all here, while Unity returns the six planes of the camera's view frustum.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return new Plane[0]; }

		/// <summary>No frustum without rendering: every box counts as visible.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) { return true; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Draws nothing in this stub.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	[Serializable]
	public struct Hash128
	{
		public override string ToString() { return "00000000000000000000000000000000"; }
	}

	public static class Caching
	{
		/// <summary>
		/// Always false, so nothing counts as cached, while Unity checks its download cache.
		/// </summary>
		public static bool IsVersionCached(string url, Hash128 hash) { return false; }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return false; } }
		public static string deviceUniqueIdentifier { get { return "00000000-0000-0000-0000-000000000000"; } }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	/// <summary>The platform's social service: the active platform (a plug-in sets Active), by default one signing in
	/// a local profile.</summary>
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string id { get { return "local"; } }
			public string userName { get { return "Local Player"; } }
			public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
		}

		sealed class LocalPlatform : ISocialPlatform
		{
			readonly LocalUser m_LocalUser = new LocalUser();
			public ILocalUser localUser { get { return m_LocalUser; } }
			public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(m_LocalUser.authenticated); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(m_LocalUser.authenticated); }
			public void ShowAchievementsUI() { }
			public void ShowLeaderboardUI() { }
		}

		public static ISocialPlatform Active { get; set; } = new LocalPlatform();

		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
