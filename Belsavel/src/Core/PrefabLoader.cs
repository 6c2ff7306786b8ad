/*
 * Instantiates a named prefab under a game object, either directly from ObjectPool or by loading
 * it through AssetManager in a coroutine. If the load fails, it falls back to a given prefab or to
 * a cube without a collider. The serialized fields let a scene object start loading in Awake,
 * while the static entry point adds the component on demand. The loading flag and the disabled
 * flag together restart a load that was cut off, since deactivation stops running coroutines.
 */
using System.Collections;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Core
{
	public class PrefabLoader : MonoBehaviour
	{
		[SerializeField] string _prefabName;
		[SerializeField] GameObject _fallbackPrefab;
		[SerializeField] bool _worldPositionStays;

		System.Action<GameObject> _callback;
		bool _isLoading;

		bool _wasDisabled;

		protected virtual void Awake()
		{
			if (!string.IsNullOrEmpty(_prefabName))
			{
				InstantiateObject();
			}
		}

		void OnEnable()
		{
			// Only a load cut off by deactivation is restarted; a component that was never
			// disabled, or whose load already finished, does not reload here.
			if (_isLoading && _wasDisabled)
			{
				InstantiateObject();
			}
			_wasDisabled = false;
		}

		void OnDisable()
		{
			_wasDisabled = true;
		}

		public void InstantiateObject(string prefabName, GameObject fallbackPrefab, System.Action<GameObject> callback)
		{
			_prefabName = prefabName;
			_fallbackPrefab = fallbackPrefab;
			_callback = callback;

			InstantiateObject();
		}

		public void InstantiateObject(string prefabName, System.Action<GameObject> callback)
		{
			InstantiateObject(prefabName, _fallbackPrefab, callback);
		}

		/// <summary>
		/// Static method to load prefab onto a parent object.
		/// </summary>
		/// <param name="onObject">Parent object to load onto.</param>
		/// <param name="prefabName">Prefab name resource to load.</param>
		/// <param name="callback">Callback to invoke on completion.</param>
		public static void InstantiateOnObject(GameObject onObject, string prefabName, System.Action<GameObject> callback)
		{
			if (string.IsNullOrEmpty(prefabName) || onObject == null)
			{
				return;
			}
			
			GameObject instance = ObjectPool.Instance.InstantiateOnObject(onObject, prefabName);
			if (instance != null)
			{
				if (callback != null)
				{
					callback(instance);
				}
			}
			else
			{
				// If there was no cached instance, load asynchronously.
				var loader = onObject.GetOrAddComponent<PrefabLoader>();
				loader.InstantiateObject(prefabName, callback);
			}
		}

		/// <summary>
		/// Loads an object asynchronously, instantiates, and attaches it to the current transform.
		/// </summary>
		void InstantiateObject()
		{
			// StartCoroutine cannot run on an inactive object, so nothing starts here; OnEnable
			// restarts the load later only if one was already in progress.
			if (isActiveAndEnabled)
			{
				StartCoroutine(InstantiateObjectAsync(_prefabName, _fallbackPrefab, _worldPositionStays, _callback));
			}
		}

		IEnumerator InstantiateObjectAsync(string prefabName, GameObject fallbackPrefab, bool worldPositionStays, System.Action<GameObject> callback)
		{
			_isLoading = true;
			AssetLoadRequest request = AssetManager.Instance.LoadAsset(prefabName + ".prefab", true);
			yield return StartCoroutine(request);
			_isLoading = false;

			GameObject instance = null;
			if (string.IsNullOrEmpty(request.Error))
			{
				var prefabRequestObject = request.Asset<GameObject>();
				if (prefabRequestObject != null)
				{
					instance = Instantiate(prefabRequestObject);
				}
			}
			
			// Any failure, whether an error or an asset that is not a GameObject, falls back, so
			// the callback always receives an object.
			if (instance == null)
			{
				instance = InstantiateFallbackPrefab(fallbackPrefab);
			}

			instance.transform.SetParent(transform, worldPositionStays);

			if (callback != null)
			{
				callback.Invoke(instance);
			}
		}

		GameObject InstantiateFallbackPrefab(GameObject fallbackPrefab)
		{
			if (fallbackPrefab != null)
			{
				return Instantiate(fallbackPrefab);
			}
			else
			{
				// default to a cube
				var obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				obj.RemoveComponent<BoxCollider>();
				return obj;
			}
		}
	}
}
