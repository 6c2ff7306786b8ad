/*
 * Serves assets from an already loaded AssetBundle and hands each result back wrapped in a request
 * object. AssetBundleLoader keeps one cache keyed by lower-cased file name, which LoadAsset and
 * the PreloadAssets coroutine both fill. LoadAsset stamps the access time that UnloadIfNecessary
 * checks against the asset manager's unload window. AssetBundleAsyncLoadRequest instead follows a
 * Unity AssetBundleRequest until it is done.
 */
using System.IO;
using System.Collections;
using System;
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Core
{
	public class AssetBundleAsyncLoadRequest : AssetLoadRequest
	{
		public AssetBundleAsyncLoadRequest(AssetBundleRequest request)
		{
			this.AssetRequest = request;
		}

		protected AssetBundleRequest AssetRequest { get; set; }
		
		public override string Error
		{
			get
			{
				return null;
			}
		}
		
		public override bool IsFinished
		{
			get
			{
				return this.AssetRequest.isDone;
			}
		}
		
		public override float Progress
		{
			get
			{
				return this.AssetRequest.progress;
			}
		}	
		
		public override T Asset<T>()
		{
			return this.AssetRequest.asset as T;
		}
	}

	public class AssetBundleLoadRequest : AssetLoadRequest
	{
		public AssetBundleLoadRequest(UnityEngine.Object obj)
		{
			this.Obj = obj;
		}

		protected UnityEngine.Object Obj { get; private set; }

		public override string Error
		{
			get
			{
				return null;
			}
		}

		public override bool IsFinished
		{
			get
			{
				return true;
			}
		}

		public override float Progress
		{
			get
			{
				return 1;
			}
		}	

		public override T Asset<T>()
		{
			return this.Obj as T;
		}
	}

	public class AssetBundleLoader : IAssetLoader 
	{
		private const int kMaxPreloadAssetPerFrame = 2;

		private AssetBundle _bundle;
		private float _lastAccessTime;
		private Dictionary<string, UnityEngine.Object> _cachedAssets = new Dictionary<string, UnityEngine.Object>();

		public AssetBundleLoader(AssetBundle bundle, string name)
		{
			_bundle = bundle;
			this.Name = name;
			_lastAccessTime = Time.time;
		}

		public string Name { get; private set; }

		#region IAssetLoader
		
		public virtual AssetLoadRequest LoadAsset(string assetName)
		{
			UnityEngine.Object loadedAsset;
			
			// Directory and case are dropped, so "Art/Tree.PNG" and "tree.png" share one cache
			// entry.
			var assetKey = NormalizedKey(assetName);
			
			if (!_cachedAssets.TryGetValue(assetKey, out loadedAsset))
			{
				// A cache hit is returned even when the stored object is null, and the result is
				// always wrapped in a request that is already finished.
				loadedAsset = LoadAndCacheAsset(assetName, assetKey);
			}
			
			_lastAccessTime = Time.time;
			
			return new AssetBundleLoadRequest(loadedAsset);
		}

		private UnityEngine.Object LoadAndCacheAsset(string assetName, string assetKey)
		{
			// After Unload, names not yet cached return null without being cached, while entries
			// cached earlier are still served.
			if (_bundle == null || string.IsNullOrEmpty(assetName))
			{
				return null;
			}
			
			// Null results from the bundle are cached too, so a missing name is not looked up in
			// the bundle again.
			_cachedAssets[assetKey] = _bundle.LoadAsset(assetName);
			return _cachedAssets[assetKey];
		}
		
		public IEnumerator PreloadAssets()
		{
			if (_bundle == null || _cachedAssets == null)
			{
				yield break;
			}

			string[] assetNames = _bundle.GetAllAssetNames();
			
			for (int i = 0; i < assetNames.Length; i++)
			{
				string name = assetNames[i];
				
				if(string.IsNullOrEmpty(name))
				{
					continue;
				}

				string assetKey = NormalizedKey(name);
				if (!_cachedAssets.ContainsKey(assetKey))
				{
					LoadAndCacheAsset(name, assetKey);

					// Yields once per newly loaded asset, which spreads the loading over frames;
					// cached or empty names cost no frame.
					yield return name;
				}
			}
		}
		
		public bool UnloadIfNecessary()
		{
			// Example: at time 300 with an unload window of 120, a loader last accessed before 180
			// is unloaded and reported as such.
			float unloadTime = Time.time - AssetManager.Instance.assetCacheUnloadTime;
			if (_lastAccessTime < unloadTime)
			{
				Unload();
				
				return true;
			}
			else
			{ 
				return false;
			}
		}

		public void Unload()
		{
			if (_bundle == null)
			{
				return;
			}
			
			// Unload(false) frees the bundle but keeps objects already loaded from it, cached ones
			// included.
			_bundle.Unload(false);
			_bundle = null;
		}
		
		#endregion

		private string NormalizedKey(string assetName)
		{
			var filename = System.IO.Path.GetFileName(assetName);

			return filename.ToLower();
		}
	}

	public static class AssetBundleLoaderFactory 
	{
		public static IAssetLoader MakeAssetBundleLoader(AssetBundle assetBundle, string name)
		{		
			return new AssetBundleLoader(assetBundle, name);
		}
	}
}
