/*
 * Loads assets by path through Unity's Resources API and caches each result with its own last
 * access time. Every request it returns is already finished. UnloadIfNecessary drops cache entries
 * that have been idle longer than the asset manager's unload window; it does not unload the assets
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	public class ResourcesLoadRequest : AssetLoadRequest
	{
		protected UnityEngine.Object obj;
		
		public ResourcesLoadRequest(UnityEngine.Object obj)
		{
			this.obj = obj;
		}
		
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
			return obj as T;
		}
	}
	
	public class ResourcesLoader : IAssetLoader 
	{
		private class ResourcesLoaderAsset
		{
			public UnityEngine.Object asset;
			public float lastAccessTime;
			
			public ResourcesLoaderAsset(UnityEngine.Object _asset)
			{
				asset = _asset;
				lastAccessTime = Time.time;
			}
		}

		private Dictionary<string, ResourcesLoaderAsset> _cachedAssets = new Dictionary<string, ResourcesLoaderAsset>();

		public ResourcesLoader(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		#region IAssetLoader
		
		public AssetLoadRequest LoadAsset(string assetName)
		{
			ResourcesLoaderAsset asset;
			
			_cachedAssets.TryGetValue(assetName, out asset);
			
			// A null Resources.Load result is cached inside a non-null wrapper, so later calls for
			// the same path hit the cache and return null.
			if (asset == null)
			{
				asset = new ResourcesLoaderAsset(Resources.Load(assetName));
				_cachedAssets.Update(assetName, asset);
			}
			else
			{
				asset.lastAccessTime = Time.time;
			}
			
			return new ResourcesLoadRequest(asset.asset);
		}
		
		public System.Collections.IEnumerator PreloadAssets()
		{
			return null;
		}
		
		public bool UnloadIfNecessary()
		{
			float unloadTime = Time.time - AssetManager.Instance.assetCacheUnloadTime;
			var keys = new List<string>(_cachedAssets.Keys);

			foreach (var key in keys)
			{
				if (_cachedAssets[key].lastAccessTime < unloadTime)
				{
					_cachedAssets.Remove(key);
				}
			}
			
			// Always reports false, since entries are only forgotten, never unloaded, and the
			// loader itself stays usable.
			return false;
		}

		public void Unload()
		{
		}
		
		#endregion
	}
}
