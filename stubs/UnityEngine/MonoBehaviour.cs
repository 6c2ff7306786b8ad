// Stand-in for the Unity engine's API (MonoBehaviour and coroutines: Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, AsyncOperation), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public MonoBehaviour() { PlayerLoop.s_MonoBehaviours.Add(this); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutineNamed(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = PlayerLoop.FindMessage(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return StartCoroutineNamed(routine, methodName);
		}

		Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (m_GameObject == null || !m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			PlayerLoop.s_Coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.Stop(); }

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in PlayerLoop.s_Coroutines.ToArray()) if (co.m_Owner == this && co.m_Routine == routine) co.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in PlayerLoop.s_Coroutines.ToArray()) if (co.m_Owner == this && co.m_MethodName == methodName) co.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in PlayerLoop.s_Coroutines.ToArray()) if (co.m_Owner == this) co.Stop();
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation in this stub is already done when created, so a coroutine yielding one
		/// goes on at its next step. In Unity, the coroutine waits until the load or request
		/// actually finishes.
		/// </summary>
		internal bool m_IsDone = true;
		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_IsDone ? 1f : 0f; } }
		/// <summary>
		/// This stub stores the flag but never reads it, and m_IsDone starts true. Setting it to
		/// false therefore holds nothing back, unlike Unity, where a scene load with the flag false
		/// keeps isDone false and progress at 0.9.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Coroutine, Operation }

		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_MethodName;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		Wait m_Wait;
		int m_YieldFrame;
		float m_ResumeTime;
		Coroutine m_WaitCoroutine;
		AsyncOperation m_WaitOperation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_MethodName = methodName;
			m_Stack.Push(routine);
		}

		internal void Stop() { m_Done = true; }

		internal bool WaitsForEndOfFrame { get { return m_Wait == Wait.EndOfFrame; } }

		internal bool Ready
		{
			get {
				switch (m_Wait) {
				case Wait.NextFrame: return Time.frameCount > m_YieldFrame;
				case Wait.Seconds: return Time.frameCount > m_YieldFrame && Time.time + 1E-05f >= m_ResumeTime;
				case Wait.EndOfFrame: return true;
				case Wait.Coroutine: return m_WaitCoroutine.m_Done;
				case Wait.Operation: return m_WaitOperation.isDone;
				}
				return true;
			}
		}

		/// <summary>Ran to its end: a coroutine yielding on this one goes on in the same frame.</summary>
		void Finish()
		{
			m_Done = true;
			foreach (Coroutine co in PlayerLoop.s_Coroutines.ToArray()) {
				if (!co.m_Done && co.m_Wait == Wait.Coroutine && co.m_WaitCoroutine == this) co.Step();
			}
		}

		/// <summary>Runs the routine to its next yield.</summary>
		internal void Step()
		{
			while (!m_Done) {
				if (Object.IsNull(m_Owner)) { m_Done = true; return; }
				IEnumerator top = m_Stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					m_Done = true;
					return;
				}
				if (m_Done) return;
				if (!more) {
					m_Stack.Pop();
					if (m_Stack.Count == 0) { Finish(); return; }
					continue;
				}
				object y = top.Current;
				m_YieldFrame = Time.frameCount;
				// A nested routine runs inside this one; one that is already running here (it yields itself) waits a frame.
				if (y is IEnumerator && !(y is Coroutine) && !m_Stack.Contains((IEnumerator)y)) { m_Stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) { m_Wait = Wait.Seconds; m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds; }
				else if (y is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
				else if (y is Coroutine) { m_Wait = Wait.Coroutine; m_WaitCoroutine = (Coroutine)y; }
				else if (y is AsyncOperation) { m_Wait = Wait.Operation; m_WaitOperation = (AsyncOperation)y; }
				else m_Wait = Wait.NextFrame;
				return;
			}
		}
	}
}
