// Stand-in for the Unity engine's API (Animator, AnimatorStateInfo, RuntimeAnimatorController, StateMachineBehaviour,
// AnimationCurve), written from the game's callers. The .controller graphs are not in the project: the host declares
// states and transitions (on an Animator, or on a RuntimeAnimatorController's Setup, run for each Animator using it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		/// <summary>
		/// This stub's Animator calls only OnStateEnter, OnStateUpdate and OnStateExit. Unity also
		/// calls OnStateMove, OnStateIK and the state-machine enter and exit callbacks.
		/// </summary>
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}

	public struct AnimatorStateInfo
	{
		internal int m_FullPath;
		internal int m_ShortName;
		internal float m_NormalizedTime;
		internal float m_Length;

		public int fullPathHash { get { return m_FullPath; } }
		public int shortNameHash { get { return m_ShortName; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public bool IsName(string name)
		{
			int h = Animator.StringToHash(name);
			return h == m_FullPath || h == m_ShortName;
		}
	}

	/// <summary>An animator controller asset. Host side: Setup declares the states on each Animator that is given this controller.</summary>
	public class RuntimeAnimatorController : Object
	{
		public Action<Animator> Setup;

		public RuntimeAnimatorController() { }
		public RuntimeAnimatorController(string name, Action<Animator> setup) { m_Name = name; Setup = setup; }

		internal override void OnCloned(Object source, Dictionary<Object, Object> map) { Setup = ((RuntimeAnimatorController)source).Setup; }
	}

	/// <summary>A transition of the host-declared graph: all its conditions must hold (and the state's time reach exitTime).</summary>
	public sealed class AnimatorTransition
	{
		internal readonly string m_From;
		internal readonly string m_To;
		internal readonly List<KeyValuePair<string, object>> m_Conditions = new List<KeyValuePair<string, object>>();

		/// <summary>Seconds the source state must have run first (0: none).</summary>
		public float exitTime;

		internal AnimatorTransition(string from, string to) { m_From = from; m_To = to; }

		/// <summary>Adds a condition: value null = the trigger is set / the bool is true / the int is not 0; else the parameter equals value.</summary>
		public AnimatorTransition When(string parameter, object value = null)
		{
			m_Conditions.Add(new KeyValuePair<string, object>(parameter, value));
			return this;
		}
	}

	public class Animator : Behaviour
	{
		public const string AnyState = "Any State";

		sealed class State
		{
			public string Name;
			public AnimatorStateInfo Info;
			public StateMachineBehaviour[] Behaviours;
		}

		[SerializeField] RuntimeAnimatorController m_Controller;
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
		readonly HashSet<string> m_Triggers = new HashSet<string>();
		readonly List<State> m_States = new List<State>();
		readonly List<AnimatorTransition> m_Transitions = new List<AnimatorTransition>();
		State m_Default;
		State m_Current;
		float m_StateTime;

		public Animator() { PlayerLoop.s_Animators.Add(this); }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set {
				m_Controller = value;
				ApplyController();
			}
		}

		void ApplyController()
		{
			m_States.Clear();
			m_Transitions.Clear();
			m_Default = m_Current = null;
			m_Parameters.Clear();
			m_Triggers.Clear();
			if (m_Controller != null && m_Controller.Setup != null) {
				try { m_Controller.Setup(this); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		// ---- parameters ----

		public static int StringToHash(string name) { return (int)Crc32(name ?? ""); }

		public void SetTrigger(string name) { m_Triggers.Add(name); }
		/// <summary>
		/// Unity keys parameters by hash. Here the hash is turned back into a name from the
		/// parameters or transition conditions. A hash with no known name is stored under its
		/// decimal text, so it matches no condition.
		/// </summary>
		public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
		public void ResetTrigger(string name) { m_Triggers.Remove(name); }
		public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }
		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public bool GetBool(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { m_Parameters[name] = value; }
		public int GetInteger(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { m_Parameters[name] = value; }
		public float GetFloat(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }

		/// <summary>Host side: whether a trigger is set and not yet used by a transition.</summary>
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }

		string NameOf(int id)
		{
			foreach (string n in m_Parameters.Keys) if (StringToHash(n) == id) return n;
			foreach (AnimatorTransition t in m_Transitions) foreach (KeyValuePair<string, object> c in t.m_Conditions) if (StringToHash(c.Key) == id) return c.Key;
			return id.ToString();
		}

		// ---- host-declared graph ----

		/// <summary>Declares a state with the behaviours it runs; the first state declared is the default one.</summary>
		public void AddState(string name, params StateMachineBehaviour[] behaviours)
		{
			State s = new State { Name = name, Behaviours = behaviours ?? new StateMachineBehaviour[0] };
			s.Info.m_FullPath = StringToHash("Base Layer." + name);
			s.Info.m_ShortName = StringToHash(name);
			// Every state lasts one second here, so normalizedTime equals the seconds spent in the
			// state. Unity takes the length from the state's clip.
			s.Info.m_Length = 1f;
			m_States.Add(s);
			if (m_Default == null) m_Default = s;
		}

		/// <summary>A transition from a state (or Animator.AnyState) to a state, on a trigger/bool parameter (or a value of it); none: at once.</summary>
		public AnimatorTransition AddTransition(string from, string to, string parameter = null, object value = null)
		{
			AnimatorTransition t = new AnimatorTransition(from, to);
			if (parameter != null) t.When(parameter, value);
			m_Transitions.Add(t);
			return t;
		}

		public void SetDefaultState(string name) { m_Default = Find(name); }

		/// <summary>Host side: the name of the state the animator is in (null before it entered one).</summary>
		public string CurrentStateName { get { return m_Current != null ? m_Current.Name : null; } }

		/// <summary>Goes to a state at once (exit/enter callbacks run).</summary>
		public void Play(string stateName) { Play(stateName, 0); }
		/// <summary>
		/// The layer argument is ignored and every state lives on one base layer, unlike Unity,
		/// which keeps separate layers.
		/// </summary>
		public void Play(string stateName, int layer)
		{
			State s = Find(stateName.StartsWith("Base Layer.", StringComparison.Ordinal) ? stateName.Substring(11) : stateName);
			if (s != null) Enter(s);
		}

		State Find(string name)
		{
			foreach (State s in m_States) if (s.Name == name) return s;
			return null;
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			List<T> list = new List<T>();
			foreach (State s in m_States) foreach (StateMachineBehaviour b in s.Behaviours) if (b is T && !list.Contains((T)b)) list.Add((T)b);
			return list.ToArray();
		}

		/// <summary>
		/// layerIndex is ignored. Before any state is entered, the default state's info is returned
		/// with normalizedTime 0.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			State s = m_Current ?? m_Default;
			if (s == null) return new AnimatorStateInfo();
			AnimatorStateInfo info = s.Info;
			info.m_NormalizedTime = m_Current == s ? m_StateTime / info.m_Length : 0f;
			return info;
		}

		/// <summary>
		/// Transitions here switch state within one Step, so this is always false. Unity returns
		/// true while a blended transition is running.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }

		internal void ResetState() { m_Current = null; m_StateTime = 0f; }

		/// <summary>One frame: enter the default state, or take the first transition whose conditions hold, or update the state.</summary>
		internal void Step()
		{
			if (m_States.Count == 0) return;
			if (m_Current == null) {
				if (m_Default != null) Enter(m_Default);
				return;
			}
			m_StateTime += Time.deltaTime;
			AnimatorTransition taken = null;
			foreach (AnimatorTransition t in m_Transitions) {
				if (t.m_From == AnyState && t.m_To != m_Current.Name && Holds(t)) { taken = t; break; }
			}
			if (taken == null) {
				foreach (AnimatorTransition t in m_Transitions) {
					if (t.m_From == m_Current.Name && Holds(t)) { taken = t; break; }
				}
			}
			if (taken != null) {
				foreach (KeyValuePair<string, object> c in taken.m_Conditions) m_Triggers.Remove(c.Key);
				State to = Find(taken.m_To);
				if (to != null) { Enter(to); return; }
			}
			State current = m_Current;
			foreach (StateMachineBehaviour b in current.Behaviours) {
				if (m_Current != current || m_Destroyed) break;
				try { b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		bool Holds(AnimatorTransition t)
		{
			if (t.exitTime > 0f && m_StateTime < t.exitTime) return false;
			foreach (KeyValuePair<string, object> c in t.m_Conditions) {
				object v;
				m_Parameters.TryGetValue(c.Key, out v);
				if (c.Value == null) {
					if (m_Triggers.Contains(c.Key)) continue;
					if (v is bool && (bool)v) continue;
					if (v is int && (int)v != 0) continue;
					if (v is float && (float)v != 0f) continue;
					return false;
				}
				if (v == null || !Convert.ToDouble(v).Equals(Convert.ToDouble(c.Value))) return false;
			}
			return true;
		}

		void Enter(State to)
		{
			State from = m_Current;
			if (from != null) {
				AnimatorStateInfo fromInfo = GetCurrentAnimatorStateInfo(0);
				foreach (StateMachineBehaviour b in from.Behaviours) {
					try { b.OnStateExit(this, fromInfo, 0); } catch (Exception e) { Debug.LogException(e); }
				}
			}
			m_Current = to;
			m_StateTime = 0f;
			AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
			foreach (StateMachineBehaviour b in to.Behaviours) {
				if (m_Current != to || m_Destroyed) break;
				try { b.OnStateEnter(this, info, 0); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		/// <summary>A clone gets its own graph: the controller's Setup again, or copies of the behaviours declared on the original.</summary>
		internal override void OnCloned(Object source, Dictionary<Object, Object> map)
		{
			Animator src = (Animator)source;
			if (m_Controller != null && m_Controller.Setup != null) { ApplyController(); return; }
			Dictionary<StateMachineBehaviour, StateMachineBehaviour> copies = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();
			foreach (State s in src.m_States) {
				StateMachineBehaviour[] bs = new StateMachineBehaviour[s.Behaviours.Length];
				for (int i = 0; i < bs.Length; i++) {
					StateMachineBehaviour copy;
					if (!copies.TryGetValue(s.Behaviours[i], out copy)) copies[s.Behaviours[i]] = copy = (StateMachineBehaviour)Cloner.CloneAsset(s.Behaviours[i]);
					bs[i] = copy;
				}
				AddState(s.Name, bs);
			}
			m_Transitions.AddRange(src.m_Transitions);
			if (src.m_Default != null) SetDefaultState(src.m_Default.Name);
		}

		static uint[] s_CrcTable;

		static uint Crc32(string s)
		{
			if (s_CrcTable == null) {
				uint[] table = new uint[256];
				for (uint i = 0; i < 256; i++) {
					uint c = i;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[i] = c;
				}
				s_CrcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(s)) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		/// <summary>Smoothstep between the two keys.</summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					float span = keys[i].time - keys[i - 1].time;
					float t = span > 0f ? (time - keys[i - 1].time) / span : 1f;
					// This ignores key tangents and always eases with smoothstep between
					// neighbouring keys. Unity interpolates with each key's tangents. For example,
					// halfway between keys valued 0 and 10, t = 0.5 gives 5. At a quarter, t
					// becomes 0.15625, which gives about 1.56.
					t = t * t * (3f - 2f * t);
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
