// Stand-in for the Unity engine's API: the engine player's frame loop (host-facing, nothing in the game calls it):
// Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy messages found by reflection, coroutines, deferred
// Destroy, Animator stepping, simulated input. Written from the game's callers and the host API notes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_MonoBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Animator> s_Animators = new List<Animator>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		/// <summary>Frames per second of game time: Time.deltaTime is 1/FrameRate (times Time.timeScale).</summary>
		public static int FrameRate { get; set; } = 30;

		/// <summary>Real milliseconds each frame sleeps, so that HTTP replies on other threads can arrive.</summary>
		public static int SleepMillisecondsPerFrame { get; set; } = 2;

		/// <summary>Every Debug.Log*, with its type. Debug also prints to Console.Out while EchoToConsole is true.</summary>
		public static event Action<LogType, string> Log;
		public static bool EchoToConsole { get; set; } = true;

		/// <summary>Set by Application.Quit().</summary>
		public static bool QuitRequested { get; internal set; }

		internal static void RaiseLog(LogType type, string message)
		{
			Action<LogType, string> log = Log;
			if (log != null) log(type, message);
		}

		// ---- the frame ----

		public static void RunFrame()
		{
			// A host command runs between frames, as part of the last one: what it destroyed goes before this frame starts.
			ProcessDestroys();
			Time.BeginFrame(1f / FrameRate);
			Input.BeginFrame();

			RunPendingStarts();
			foreach (MonoBehaviour b in s_MonoBehaviours.ToArray()) if (Runs(b)) Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in s_MonoBehaviours.ToArray()) if (Runs(b)) Send(b, "Update");
			ResumeCoroutines(false);
			foreach (Animator a in s_Animators.ToArray()) if (!a.m_Destroyed && a.isActiveAndEnabled) a.Step();
			foreach (MonoBehaviour b in s_MonoBehaviours.ToArray()) if (Runs(b)) Send(b, "LateUpdate");
			ResumeCoroutines(true);
			ProcessDestroys();

			s_MonoBehaviours.RemoveAll(b => b.m_Destroyed);
			s_Animators.RemoveAll(a => a.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done);
			Input.EndFrame();
			if (SleepMillisecondsPerFrame > 0) Thread.Sleep(SleepMillisecondsPerFrame);
		}

		public static void RunSeconds(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds * FrameRate));
			for (int i = 0; i < frames; i++) RunFrame();
		}

		/// <summary>Frames until done() or maxSeconds of game time have passed; returns done().</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			float end = Time.time + maxSeconds;
			while (!done()) {
				if (Time.time >= end) return done();
				RunFrame();
			}
			return true;
		}

		/// <summary>Input.GetKeyDown(key) and GetKey(key) are true during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.s_PendingKeys.Add(key); }

		/// <summary>The touches Input reports from the next frame on, until set again (no arguments: no touch).</summary>
		public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches ?? new Touch[0]; }

		/// <summary>The app goes to (true) or comes back from (false) the background: OnApplicationPause(bool).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in s_MonoBehaviours.ToArray()) {
				if (!b.m_Destroyed && b.m_GameObject != null && b.m_GameObject.activeInHierarchy) Send(b, "OnApplicationPause", paused);
			}
		}

		/// <summary>A fresh "process": every object destroyed (OnDisable/OnDestroy), the last made first, the scene and caches
		/// cleared, time back to 0. Host-registered assets (Resources.Register) stay.</summary>
		public static void Reset()
		{
			GameObject[] all = s_GameObjects.ToArray();
			Array.Reverse(all);
			foreach (GameObject go in all) {
				if (!go.m_Destroyed && go.transform.m_Parent == null && !(go.m_IsTemplate && Resources.IsRegistered(go))) go.DestroyNow();
			}
			s_GameObjects.RemoveAll(go => go.m_Destroyed);
			s_MonoBehaviours.Clear();
			s_Animators.Clear();
			s_Coroutines.Clear();
			s_PendingDestroy.Clear();
			s_PendingStart.Clear();
			Resources.ClearCache();
			Time.Reset();
			Input.Reset();
			QuitRequested = false;
		}

		static int s_CamerasEnabled;

		static bool Runs(MonoBehaviour b) { return b.m_Started && b.m_Live && !b.m_Destroyed; }

		static void RunPendingStarts()
		{
			for (int pass = 0; pass < 16 && s_PendingStart.Count > 0; pass++) {
				MonoBehaviour[] batch = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (MonoBehaviour b in batch) {
					if (b.m_Destroyed || b.m_Started) continue;
					if (!b.m_Live) continue;  // queued again when it is enabled
					b.m_Started = true;
					Send(b, "Start");
				}
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray()) {
				if (co.m_Done || co.WaitsForEndOfFrame != endOfFrame || !co.Ready) continue;
				co.Step();
			}
		}

		static void ProcessDestroys()
		{
			for (int pass = 0; pass < 16 && s_PendingDestroy.Count > 0; pass++) {
				List<KeyValuePair<Object, float>> due = s_PendingDestroy.FindAll(p => p.Value <= Time.time);
				if (due.Count == 0) return;
				s_PendingDestroy.RemoveAll(p => p.Value <= Time.time);
				foreach (KeyValuePair<Object, float> p in due) {
					p.Key.m_DestroyPending = false;
					if (!p.Key.m_Destroyed) p.Key.DestroyNow();
				}
			}
		}

		// ---- activation and lifetime ----

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && c.m_GameObject.activeInHierarchy) Refresh(b, false);
		}

		/// <summary>Brings a behaviour's messages in line with its state: Awake once when its object is active, then OnEnable/OnDisable.</summary>
		internal static void Refresh(Behaviour b, bool deactivating)
		{
			if (b.m_Destroyed || b.m_GameObject == null) return;
			bool active = b.m_GameObject.activeInHierarchy;
			if (active && !b.m_Awoken) {
				b.m_Awoken = true;
				Send(b, "Awake");
				if (b.m_Destroyed) return;
				active = b.m_GameObject.activeInHierarchy;
			}
			bool live = active && b.m_Enabled;
			if (live && !b.m_Live) {
				b.m_Live = true;
				if (b is Camera) ((Camera)b).m_EnabledOrder = ++s_CamerasEnabled;
				Send(b, "OnEnable");
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && !mb.m_Started && !s_PendingStart.Contains(mb)) s_PendingStart.Add(mb);
			} else if (!live && b.m_Live) {
				b.m_Live = false;
				Send(b, "OnDisable");
				if (b is Animator) ((Animator)b).ResetState();
			}
		}

		/// <summary>The object (now) became active in the hierarchy: Awake/OnEnable through its active subtree.</summary>
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			go.m_WasActive = true;
			foreach (Component c in go.m_Components.ToArray()) {
				if (c is Behaviour) Refresh((Behaviour)c, false);
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) {
				if (!child.m_Destroyed) Activate(child.gameObject);
			}
		}

		/// <summary>The object stopped being active in the hierarchy: OnDisable and coroutines stopped through its subtree.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.m_Destroyed) continue;
				if (b.m_Live) {
					b.m_Live = false;
					Send(b, "OnDisable");
					if (b is Animator) ((Animator)b).ResetState();
				}
				if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) {
				if (!child.m_Destroyed && child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
			}
		}

		internal static void ComponentDestroyed(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (b.m_Live) {
				b.m_Live = false;
				Send(b, "OnDisable");
			}
			if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
			if (b.m_Awoken) Send(b, "OnDestroy");
		}

		// ---- messages by reflection ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>The most-derived game-declared method of that name taking no argument (or one bool argument, given one).</summary>
		static MethodInfo LifecycleMessage(Type type, string name, int argCount)
		{
			Dictionary<string, MethodInfo> table;
			if (!s_Messages.TryGetValue(type, out table)) s_Messages[type] = table = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!table.TryGetValue(name, out m)) {
				for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && m == null; t = t.BaseType) {
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (mi.Name == name && mi.GetParameters().Length == argCount && !mi.IsGenericMethodDefinition) { m = mi; break; }
					}
				}
				table[name] = m;
			}
			return m;
		}

		internal static void Send(Behaviour b, string message)
		{
			if (!(b is MonoBehaviour)) return;
			MethodInfo m = LifecycleMessage(b.GetType(), message, 0);
			if (m != null) Invoke(b, m, null);
		}

		static void Send(Behaviour b, string message, bool arg)
		{
			MethodInfo m = LifecycleMessage(b.GetType(), message, 1);
			if (m != null && m.GetParameters()[0].ParameterType == typeof(bool)) Invoke(b, m, new object[] { arg });
		}

		/// <summary>For SendMessage/StartCoroutine(string): a method of that name taking nothing, or one argument fitting value.</summary>
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			MethodInfo noArg = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return mi;
					if (ps.Length == 0 && noArg == null) noArg = mi;
				}
				if (noArg != null) return noArg;
			}
			return noArg;
		}

		/// <summary>Calls a message; an exception is logged (as the engine does) and the frame goes on.</summary>
		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			}
		}
	}
}
