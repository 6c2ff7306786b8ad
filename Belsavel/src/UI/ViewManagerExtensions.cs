using System;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Creates views by prefab name under a ViewManager. Loading is asynchronous (PrefabLoader: the
	/// object pool, then AssetManager), so the callback runs later with the new view managed, named
	/// after the prefab, inactive and on top; the caller shows it.
	/// </summary>
	public static class ViewManagerExtensions
	{
		public static void Create(this ViewManager viewManager, string prefabName, Action<GameObject> callback)
		{
			PrefabLoader.InstantiateOnObject(viewManager.gameObject, prefabName, (GameObject instance) =>
			{
				viewManager.ManageView(instance, prefabName);

				if (callback != null)
				{
					callback(instance);
				}
			});
		}

		/// <summary>
		/// Lets an untyped lambda bind to a Dialog, as the generic form cannot infer its type.
		/// </summary>
		public static void Create(this ViewManager viewManager, string prefabName, Action<Dialog> callback)
		{
			viewManager.Create<Dialog>(prefabName, callback);
		}

		public static void Create<T>(this ViewManager viewManager, string prefabName, Action<T> callback) where T : Component
		{
			PrefabLoader.InstantiateOnObject(viewManager.gameObject, prefabName, (GameObject instance) =>
			{
				// Fetched while the instance is still active, before ManageView deactivates it.
				T view = instance.GetComponent<T>();
				viewManager.ManageView(instance, prefabName);

				if (callback != null)
				{
					callback(view);
				}
			});
		}

		/// <summary>
		/// An existing child with the prefab's name is handed out as it is (not managed again).
		/// </summary>
		public static void FindOrCreate<T>(this ViewManager viewManager, string prefabName, Action<T> callback) where T : Component
		{
			GameObject existing = viewManager.GetChildInstance(prefabName);
			if (existing == null)
			{
				viewManager.Create<T>(prefabName, callback);
				return;
			}

			if (callback != null)
			{
				callback(existing.GetComponent<T>());
			}
		}

		/// <summary>
		/// A view stored with StoreForReuse is managed again and handed out at once; otherwise a new
		/// one is created.
		/// </summary>
		public static void ReuseOrCreate<T>(this ViewManager viewManager, string prefabName, Action<T> callback) where T : Component
		{
			GameObject stored = viewManager.TakeStoredView(prefabName);
			if (stored == null)
			{
				viewManager.Create<T>(prefabName, callback);
				return;
			}

			T view = stored.GetComponent<T>();
			viewManager.ManageView(stored, prefabName);

			if (callback != null)
			{
				callback(view);
			}
		}

		/// <summary>
		/// Places the new view over a point of the 3-D scene, seen through the main camera.
		/// </summary>
		public static void CreateAtWorldPoint(this ViewManager viewManager, string prefabName, Vector3 worldPoint, Action<GameObject> callback)
		{
			Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, worldPoint);
			viewManager.CreateAtScreenPoint(prefabName, screenPoint, callback);
		}

		public static void CreateAtScreenPoint(this ViewManager viewManager, string prefabName, Vector3 screenPoint, Action<GameObject> callback)
		{
			viewManager.Create(prefabName, (GameObject instance) =>
			{
				Canvas canvas = viewManager.GetComponentInParent<Canvas>();
				RectTransform canvasRect = canvas != null ? canvas.transform as RectTransform : null;
				Vector3 canvasPoint;

				if (canvasRect != null
					&& RectTransformUtility.ScreenPointToWorldPointInRectangle(canvasRect, screenPoint, canvas.worldCamera, out canvasPoint))
				{
					instance.transform.position = canvasPoint;
				}

				if (callback != null)
				{
					callback(instance);
				}
			});
		}
	}
}
