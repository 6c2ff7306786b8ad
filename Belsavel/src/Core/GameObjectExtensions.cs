using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Component and hierarchy helpers on GameObject and Component.
	/// </summary>
	public static class GameObjectExtensions
	{
		public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
		{
			T component = gameObject.GetComponent<T>();
			if (component == null)
			{
				component = gameObject.AddComponent<T>();
			}
			return component;
		}

		public static T GetOrAddComponent<T>(this Component component) where T : Component
		{
			return component.gameObject.GetOrAddComponent<T>();
		}

		/// <summary>
		/// For components the object must have (usually through RequireComponent); a missing one throws.
		/// </summary>
		public static T GetRequiredComponent<T>(this GameObject gameObject) where T : Component
		{
			T component = gameObject.GetComponent<T>();
			if (component == null)
			{
				throw new InvalidOperationException(string.Format("{0} has no required component {1}", gameObject.name, typeof(T).Name));
			}
			return component;
		}

		public static T GetRequiredComponent<T>(this Component component) where T : Component
		{
			return component.gameObject.GetRequiredComponent<T>();
		}

		/// <summary>
		/// Destroys the object's component of type T, if it has one.
		/// </summary>
		public static void RemoveComponent<T>(this GameObject gameObject) where T : Component
		{
			T component = gameObject.GetComponent<T>();
			if (component != null)
			{
				UnityEngine.Object.Destroy(component);
			}
		}

		public static bool HasComponent<T>(this GameObject gameObject) where T : Component
		{
			return gameObject.GetComponent<T>() != null;
		}

		/// <summary>
		/// Gets or adds one component for each type name (full names, as Type.GetType takes them);
		/// names that name no type are skipped.
		/// </summary>
		public static Component[] GetOrAddComponentsFromStringArray(this GameObject gameObject, string[] typeNames)
		{
			List<Component> components = new List<Component>();
			foreach (string typeName in typeNames)
			{
				Type type = Type.GetType(typeName);
				if (type == null)
				{
					continue;
				}

				Component component = gameObject.GetComponent(type);
				if (component == null)
				{
					component = gameObject.AddComponent(type);
				}
				components.Add(component);
			}
			return components.ToArray();
		}

		/// <summary>
		/// Puts the object and all its descendants on the layer.
		/// </summary>
		public static void SetLayerRecursively(this GameObject gameObject, int layer)
		{
			gameObject.layer = layer;
			Transform transform = gameObject.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetLayerRecursively(layer);
			}
		}

		public static void SetLayerRecursively(this GameObject gameObject, string layerName)
		{
			gameObject.SetLayerRecursively(LayerMask.NameToLayer(layerName));
		}

		/// <summary>
		/// Puts every renderer under the object, inactive ones included, on the sorting layer.
		/// </summary>
		public static void SetSortingLayerInChildren(this GameObject gameObject, string sortingLayerName)
		{
			foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
			{
				renderer.sortingLayerName = sortingLayerName;
			}
		}

		/// <summary>
		/// Gives every renderer under the object whose sorting order lies in [min, max] the sorting
		/// order given.
		/// </summary>
		public static void SetRenderersSortingOrderInRange(this GameObject gameObject, int sortingOrder, int min, int max)
		{
			foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
			{
				if (renderer.sortingOrder >= min && renderer.sortingOrder <= max)
				{
					renderer.sortingOrder = sortingOrder;
				}
			}
		}

		/// <summary>
		/// Adds the offset to the sorting order of every renderer under the object whose order lies in
		/// [min, max].
		/// </summary>
		public static void OffsetRenderersSortingOrderInRange(this GameObject gameObject, int offset, int min, int max)
		{
			foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
			{
				if (renderer.sortingOrder >= min && renderer.sortingOrder <= max)
				{
					renderer.sortingOrder += offset;
				}
			}
		}

		/// <summary>
		/// Destroys every child of the object (at the end of the frame, as Destroy does).
		/// </summary>
		public static void DestroyAllChildren(this GameObject gameObject)
		{
			Transform transform = gameObject.transform;
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// The first object with the name among the object and its descendants, depth first; null if
		/// there is none.
		/// </summary>
		public static GameObject FindRecursively(this GameObject gameObject, string name)
		{
			if (gameObject.name == name)
			{
				return gameObject;
			}

			Transform transform = gameObject.transform;
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject found = transform.GetChild(i).gameObject.FindRecursively(name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
