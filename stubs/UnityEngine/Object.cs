// Stand-in for the Unity engine's API (UnityEngine.Object: lifetime, "destroyed equals null", Destroy, Instantiate,
// FindObjectOfType, DontDestroyOnLoad; ScriptableObject), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceId = 1;

		internal string m_Name;
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		readonly int m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextInstanceId);

		public string name { get { return GetName(); } set { SetName(value); } }
		public HideFlags hideFlags { get; set; }

		internal virtual string GetName() { return m_Name ?? ""; }
		internal virtual void SetName(string value) { m_Name = value; }

		public int GetInstanceID() { return m_InstanceId; }

		/// <summary>List removal by reference (Equals treats all destroyed objects as equal, as the engine does).</summary>
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(o, null) && other != null) return false;
			return this == o;
		}

		public override int GetHashCode() { return m_InstanceId; }
		public override string ToString() { return GetName() + " (" + GetType().FullName + ")"; }

		// ---- lifetime ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Deferred: the object goes at the end of the frame (after t seconds of game time).</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj) || obj.m_DestroyPending) return;
			obj.m_DestroyPending = true;
			PlayerLoop.s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub and any live object is destroyed. Unity
		/// refuses to destroy an asset unless the flag is true, and logs an error instead.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }

		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// This stub marks the root of the hierarchy even when the target sits under a parent.
			// Unity logs a warning and ignores the call unless the object, or the component's
			// object, is itself a root.
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- scene queries (live, active objects in the scene only) ----

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.s_GameObjects.ToArray()) {
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
				foreach (Component c in go.m_Components) {
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		// ---- Instantiate: deep clone; serialized fields copied, references inside the clone remapped ----

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject || original is Component) {
				Transform src = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
				return Cloner.CloneHierarchy(original, null, src.position, src.rotation, false);
			}
			return Cloner.CloneAsset(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject || original is Component)) return Cloner.CloneAsset(original);
			return Cloner.CloneHierarchy(original, null, position, rotation, false);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.CloneHierarchy(original, parent, position, rotation, false);
		}

		public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Transform src = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Cloner.CloneHierarchy(original, parent, src.position, src.rotation, !instantiateInWorldSpace);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

		/// <summary>Called on a clone after its serialized fields were copied (map: original → clone).</summary>
		internal virtual void OnCloned(Object source, Dictionary<Object, Object> map) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		/// <summary>
		/// Only the constructor runs in this stub. Unity's CreateInstance also calls the new
		/// object's Awake and OnEnable messages.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	/// <summary>The copying part of Instantiate: what Unity's serializer would carry over to a clone.</summary>
	internal static class Cloner
	{
		internal static Object CloneHierarchy(Object original, Transform parent, Vector3 position, Quaternion rotation, bool keepLocal)
		{
			GameObject srcRoot = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CreateClone(srcRoot, map, pairs);
			root.m_Name = srcRoot.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
			foreach (KeyValuePair<Component, Component> p in pairs) p.Value.OnCloned(p.Key, map);
			Transform t = root.transform;
			if (parent != null) {
				t.SetParentInternal(parent, false);
				if (!keepLocal) { t.position = position; t.rotation = rotation; }
			} else {
				t.position = position;
				t.rotation = rotation;
			}
			PlayerLoop.Activate(root);
			return map[original];
		}

		static GameObject CreateClone(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform, true);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_IsPlaceholder = src.m_IsPlaceholder;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			Transform st = src.transform, ct = go.transform;
			map[st] = ct;
			ct.m_LocalPosition = st.m_LocalPosition;
			ct.m_LocalRotation = st.m_LocalRotation;
			ct.m_LocalScale = st.m_LocalScale;
			pairs.Add(new KeyValuePair<Component, Component>(st, ct));
			foreach (Component c in src.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(clone);
				map[c] = clone;
				pairs.Add(new KeyValuePair<Component, Component>(c, clone));
			}
			foreach (Transform child in st.m_Children.ToArray()) {
				if (child.m_Destroyed) continue;
				GameObject cc = CreateClone(child.gameObject, map, pairs);
				cc.transform.SetParentInternal(ct, false);
			}
			return go;
		}

		internal static Object CloneAsset(Object original)
		{
			Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			map[original] = clone;
			CopyFields(original, clone, map, 0);
			clone.m_Name = original.name + "(Clone)";
			clone.OnCloned(original, map);
			return clone;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Unity's serialization rule: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_Fields) {
				FieldInfo[] fields;
				if (s_Fields.TryGetValue(type, out fields)) return fields;
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
						if (!IsSerializableType(f.FieldType)) continue;
						list.Add(f);
					}
				}
				fields = list.ToArray();
				s_Fields[type] = fields;
				return fields;
			}
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
			// The element type is only checked for being serializable, so List<List<T>> and
			// List<T>[] pass here. Unity's serializer skips nested container types such as these.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
			if (t.IsGenericType) return false;
			string ns = t.Namespace ?? "";
			if (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) || ns == "UnityEngine";
		}

		/// <summary>Copies the serialized fields, with the ISerializationCallbackReceiver calls the engine's serializer makes.</summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			ISerializationCallbackReceiver receiver = src as ISerializationCallbackReceiver;
			if (receiver != null) {
				try { receiver.OnBeforeSerialize(); } catch (Exception e) { Debug.LogException(e); }
			}
			foreach (FieldInfo f in SerializedFields(src.GetType())) {
				f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
			}
			receiver = dst as ISerializationCallbackReceiver;
			if (receiver != null) {
				try { receiver.OnAfterDeserialize(); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null in the clone in this stub. Unity's serializer gives a null
			// array or list an empty one, and a null field of a [Serializable] class a default
			// instance.
			if (value == null) return null;
			Object uo = value as Object;
			if (uo != null) {
				if (Object.IsNull(uo)) return null;
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			// A fresh instance drops the persistent listeners too. Unity's Instantiate copies the
			// serialized persistent calls of a UnityEvent and drops only the listeners added at
			// runtime.
			if (value is Events.UnityEventBase) return Activator.CreateInstance(t, true); // runtime listeners stay behind
			if (depth > 7) return null;
			if (t.IsArray) {
				Array a = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
				return copy;
			}
			if (value is IList && t.IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object e in (IList)value) copy.Add(CopyValue(e, et, map, depth + 1));
				return copy;
			}
			if (t.Namespace == "UnityEngine" && t.IsValueType) return value;
			object obj = t.IsValueType ? Activator.CreateInstance(t) : CreateBlank(t);
			CopyFields(value, obj, map, depth + 1);
			return obj;
		}

		internal static object CreateBlank(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
