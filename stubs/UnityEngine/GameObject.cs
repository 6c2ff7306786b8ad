// Stand-in for the Unity engine's API (GameObject: components, activation, Find, tags, SendMessage), written from
// the game's callers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsTemplate;        // root of a prefab template: kept out of the scene
		internal bool m_IsPlaceholder;     // blank placeholder prefab (or a clone of one): hands out asked-for components
		internal bool m_WasActive;         // has been active in the scene (a clone: instantiated active)
		internal bool m_Destroying;        // OnDestroy messages running: no more components handed out
		internal bool m_DontDestroyOnLoad;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
		{
			foreach (Type t in components) {
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
			}
		}

		internal GameObject(string name, bool rectTransform, bool bare)
		{
			m_Name = name;
			m_Transform = rectTransform ? new RectTransform() : new Transform();
			AttachComponent(m_Transform);
			PlayerLoop.s_GameObjects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any int is kept as the layer in this stub, unlike Unity, which only accepts layers 0 to
		/// 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the tag manager. CompareTag and the tag finders here also just compare
		/// strings, where Unity reports an undefined tag instead of returning false or an empty
		/// result.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get {
				if (!m_ActiveSelf || m_Destroyed) return false;
				Transform p = m_Transform.m_Parent;
				return p == null ? !m_IsTemplate : p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>In the scene, as opposed to a prefab template or a child of one.</summary>
		internal bool InScene { get { return !m_Transform.root.gameObject.m_IsTemplate; } }

		public void SetActive(bool value)
		{
			if (value == m_ActiveSelf) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (activeInHierarchy != was) {
				if (was) PlayerLoop.Deactivate(this); else PlayerLoop.Activate(this);
			}
		}

		// ---- components ----

		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
			if (componentType == typeof(RectTransform)) {
				if (!(m_Transform is RectTransform)) m_Transform.ReplaceWith(new RectTransform());
				return m_Transform;
			}
			if (componentType == typeof(Transform)) return m_Transform;
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType)) {
				Debug.LogError("AddComponent: cannot add " + componentType + " to " + name);
				return null;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
					if (rt != null && GetComponentNoPlaceholder(rt) == null) AddComponent(rt);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			if (m_IsPlaceholder) Placeholders.FillFields(c);
			PlayerLoop.ComponentAdded(c);
			return c;
		}

		Component GetComponentNoPlaceholder(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoPlaceholder(type);
			if (c == null && m_IsPlaceholder && !m_Destroying && !m_Destroyed && Placeholders.CanAutoAdd(type)) {
				c = AddComponent(type);
				// As a prefab's own component it would have woken when its object was instantiated active.
				Behaviour b = c as Behaviour;
				if (b != null && !b.m_Awoken && m_WasActive) { b.m_Awoken = true; PlayerLoop.Send(b, "Awake"); }
			}
			return c;
		}

		public T GetComponent<T>()
		{
			object c = GetComponent(typeof(T));
			return c is T ? (T)c : default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			// A placeholder hands out what is asked of it, as GetComponent does.
			return all.Length > 0 ? all[0] : m_IsPlaceholder ? GetComponent<T>() : default(T);
		}

		public Component GetComponentInChildren(Type type)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, false, list);
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)(object)list[i];
			return result;
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy && InScene) return;
			if (!includeInactive && !m_ActiveSelf) return;
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.CollectInChildren(type, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent) {
				if (!t.gameObject.activeInHierarchy && InScene) continue;
				foreach (Component c in t.gameObject.m_Components) if (!c.m_Destroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent) {
				if (!includeInactive && !t.gameObject.activeInHierarchy && InScene) continue;
				foreach (Component c in t.gameObject.m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!SendToComponents(methodName, value) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy) return false;
			bool received = SendToComponents(methodName, parameter);
			foreach (Transform child in m_Transform.m_Children.ToArray()) received |= child.gameObject.Broadcast(methodName, parameter);
			return received;
		}

		/// <summary>Every MonoBehaviour on this object with a method of that name (any access) taking no argument or the value.</summary>
		bool SendToComponents(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray()) {
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = PlayerLoop.FindMessage(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				PlayerLoop.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			return received;
		}

		// ---- lifetime ----

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			if (activeInHierarchy) PlayerLoop.Deactivate(this);
			DestroyTree();
			Transform parent = m_Transform.m_Parent;
			if (parent != null) RemoveRef(parent.m_Children, m_Transform);
			m_Transform.m_Parent = null;
		}

		void DestroyTree()
		{
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.DestroyTree();
			// Every component gets its OnDisable/OnDestroy while its siblings are still there, as in the engine.
			m_Destroying = true;
			Component[] components = m_Components.ToArray();
			foreach (Component c in components) if (!c.m_Destroyed) PlayerLoop.ComponentDestroyed(c);
			foreach (Component c in components) c.m_Destroyed = true;
			m_Destroyed = true;
			RemoveRef(PlayerLoop.s_GameObjects, this);
		}

		// ---- static finders ----

		/// <summary>An active object by name, or by a "/"-separated path ("/Root/Child" anchors at a root object).</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/", StringComparison.Ordinal);
			string[] parts = name.TrimStart('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (GameObject go in PlayerLoop.s_GameObjects.ToArray()) {
				if (go.m_Destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.m_Transform.m_Parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.m_Transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in PlayerLoop.s_GameObjects.ToArray()) {
				if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy) list.Add(go);
			}
			return list.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Only a cube gets a collider in this stub, and the MeshFilter gets no mesh and the
			// renderer no material. Unity gives every primitive a collider and sets its built-in
			// mesh and default material.
			if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
