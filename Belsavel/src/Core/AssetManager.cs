using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Loads assets by file name ("Name.prefab", "Name.mat", "clip.wav", sprite names): first from
	/// the downloaded asset bundles, then, when allowed, from Resources (which takes the name without
	/// its extension). Bundles are downloaded on request (CacheLoader) through DownloadManager, and
	/// loaders idle longer than assetCacheUnloadTime seconds drop their cached assets. At its start
	/// it downloads the content server's manifest.
	/// </summary>
	public class AssetManager : Singleton<AssetManager>
	{
		const string kResourcesLoaderName = "Resources";

		public static event Action OnServerManifestLoaded;

		public float assetCacheUnloadTime = 300.0f;

		IAssetLoader _resourcesLoader = new ResourcesLoader(kResourcesLoaderName);
		Dictionary<string, IAssetLoader> _bundleLoaders = new Dictionary<string, IAssetLoader>();
		Dictionary<string, AssetLoadRequest> _bundleDownloads = new Dictionary<string, AssetLoadRequest>();

		/// <summary>
		/// Set, and OnServerManifestLoaded raised, once the content server's manifest bundle has
		/// been downloaded; bundles are downloaded only after that.
		/// </summary>
		public bool HasLoadedServerManifest { get; private set; }

		void Start()
		{
			StartCoroutine(LoadServerManifest());
		}

		/// <summary>
		/// A bundle build's manifest bundle is named after the build's folder, the last segment of
		/// the content URL (the platform name).
		/// </summary>
		IEnumerator LoadServerManifest()
		{
			string baseUrl = DownloadManager.Instance.BaseUrl;
			DownloadRequest<AssetBundle> manifest = DownloadManager.Instance.DownloadAssetBundle(baseUrl.Substring(baseUrl.LastIndexOf('/') + 1));
			yield return manifest;

			if (!string.IsNullOrEmpty(manifest.Error))
			{
				Debug.LogWarningFormat("The server manifest failed to download: {0}", manifest.Error);
				yield break;
			}
			HasLoadedServerManifest = true;
			if (OnServerManifestLoaded != null)
			{
				OnServerManifestLoaded();
			}
		}

		/// <summary>
		/// An asset found in no bundle, and not looked up in Resources, gives a finished request with
		/// an error.
		/// </summary>
		public AssetLoadRequest LoadAsset(string assetName, bool fallbackToResources)
		{
			foreach (IAssetLoader bundleLoader in _bundleLoaders.Values)
			{
				AssetLoadRequest bundleRequest = bundleLoader.LoadAsset(assetName);
				if (bundleRequest.Asset<UnityEngine.Object>() != null)
				{
					return bundleRequest;
				}
			}

			if (!fallbackToResources)
			{
				return new AssetLoadRequestError("Asset not found in the loaded bundles: " + assetName);
			}

			return _resourcesLoader.LoadAsset(ResourcesPath(assetName));
		}

		/// <summary>
		/// Available without a download: in a loaded bundle or in Resources.
		/// </summary>
		public bool IsAssetDownloaded(string assetName)
		{
			return LoadAsset(assetName, true).Asset<UnityEngine.Object>() != null;
		}

		public bool IsLoaderFinishedDownloading(string bundleName)
		{
			return _bundleLoaders.ContainsKey(bundleName);
		}

		/// <summary>
		/// Starts downloading a bundle and makes its loader when the download finishes. Null when the
		/// bundle is loaded already; a download under way is handed out again.
		/// </summary>
		public IAsyncRequest CacheLoader(string bundleName)
		{
			if (IsLoaderFinishedDownloading(bundleName))
			{
				return null;
			}

			AssetLoadRequest download;
			if (!_bundleDownloads.TryGetValue(bundleName, out download))
			{
				download = new AssetLoaderDownloadRequest(DownloadManager.Instance.DownloadAssetBundle(bundleName));
				_bundleDownloads[bundleName] = download;
				StartCoroutine(MakeLoaderWhenDownloaded(bundleName, download));
			}

			return download;
		}

		IEnumerator MakeLoaderWhenDownloaded(string bundleName, AssetLoadRequest download)
		{
			yield return StartCoroutine(download);

			_bundleDownloads.Remove(bundleName);

			AssetBundle bundle = download.Asset<AssetBundle>();
			if (string.IsNullOrEmpty(download.Error) && bundle != null)
			{
				_bundleLoaders[bundleName] = AssetBundleLoaderFactory.MakeAssetBundleLoader(bundle, bundleName);
			}
			else
			{
				Debug.LogWarningFormat("Asset bundle {0} failed to download: {1}", bundleName, download.Error);
			}
		}

		void Update()
		{
			_resourcesLoader.UnloadIfNecessary();

			List<string> unloadedBundles = new List<string>();
			foreach (KeyValuePair<string, IAssetLoader> bundleLoader in _bundleLoaders)
			{
				if (bundleLoader.Value.UnloadIfNecessary())
				{
					unloadedBundles.Add(bundleLoader.Key);
				}
			}
			foreach (string bundleName in unloadedBundles)
			{
				_bundleLoaders.Remove(bundleName);
			}
		}

		/// <summary>
		/// Resources paths have no extension: "MessageDialog.prefab" is loaded as "MessageDialog".
		/// </summary>
		static string ResourcesPath(string assetName)
		{
			string extension = System.IO.Path.GetExtension(assetName);
			if (string.IsNullOrEmpty(extension))
			{
				return assetName;
			}
			return assetName.Substring(0, assetName.Length - extension.Length);
		}
	}
}
