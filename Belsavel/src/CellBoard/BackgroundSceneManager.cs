/*
 * Keeps one background scene object, loaded by prefab name through the AssetManager and parented
 * under this object. A game context update starts a reload that uses the name from
 * SharedConstants. The load runs as a coroutine and falls back to a default prefab when the
 * requested one fails. The existing object is replaced only after a prefab has actually loaded.
 */
using UnityEngine;
using System.Collections;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.AppConstants;

namespace Belsavel.CellBoard
{
public class BackgroundSceneManager : MonoBehaviour
{
    GameObject _backgroundSceneObject;

    string _defaultBackgroundScenePrefabName = "bg_ground.prefab";

    void Awake()
    {
        GameContextController.OnGameContextUpdated += HandleGameContextUpdated;
    }

    void OnDestroy()
    {
        GameContextController.OnGameContextUpdated -= HandleGameContextUpdated;
    }

    public void InstantiateBackgroundScenePrefab(string prefabName)
    {
        StartCoroutine(AsyncInstantiateBackgroundScenePrefab(prefabName));
    }

    IEnumerator AsyncInstantiateBackgroundScenePrefab(string prefabName)
    {
        // Load bg ground
        if (_backgroundSceneObject == null || _backgroundSceneObject.name != prefabName)
        {
            GameObject loadedPrefab = null;

            AssetLoadRequest loadRequest = Singleton<AssetManager>.Instance.LoadAsset(prefabName, true);

            if (loadRequest != null)
            {
                // Waits for the load request to finish before its asset is read.
                yield return StartCoroutine(loadRequest);
                loadedPrefab = loadRequest.Asset<GameObject>();
            }

            if (loadedPrefab == null)
            {
                //fallback to default bg ground if asset does not exist.
                Debug.LogWarning("BackgroundSceneManager - AppConstant background scene name was invalid or missing: \"" + prefabName + "\"");

                loadRequest = Singleton<AssetManager>.Instance.LoadAsset(_defaultBackgroundScenePrefabName, true);

                if (loadRequest != null)
                {
                    yield return StartCoroutine(loadRequest);
                    loadedPrefab = loadRequest.Asset<GameObject>();
                    // The default name is recorded so that the name check above matches it next
                    // time.
                    prefabName = _defaultBackgroundScenePrefabName;
                }
            }

            // If both loads fail, the current background stays in place.
            if (loadedPrefab == null)
            {
                Debug.LogError("BackgroundSceneManager - Default background scene was invalid: " + _defaultBackgroundScenePrefabName);
            }
            else
            {
                // Replace old background with new one.
                if (_backgroundSceneObject != null)
                {
                    Destroy (_backgroundSceneObject);
                }

                _backgroundSceneObject = Instantiate(loadedPrefab);
                _backgroundSceneObject.name = prefabName;
                _backgroundSceneObject.transform.parent = transform;
            }
        }


    }

    void HandleGameContextUpdated(System.Collections.Generic.Dictionary<string, object> keys)
    {
		// Once a background exists, updates that don't include AppConstants are ignored. Until
		// then, any update with available constants may load one.
		if (!keys.ContainsKey("AppConstants") && _backgroundSceneObject != null)		return;
    	if (!Singleton<SharedConstants>.Instance.IsAvailable())							return;

    	// Load new BackgroundScene based on constants
    	string prefabName = Singleton<SharedConstants>.Instance.BackgroundPrefab;

    	// If prefab hasn't changed, do not try re-instantiate prefab.
    	InstantiateBackgroundScenePrefab(prefabName);
    }
}
}
