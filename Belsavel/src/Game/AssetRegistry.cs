using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// Names the prefab to load for an asset key (an effect, an animation), so that a key can be
	/// pointed at another prefab without changing the code. A key with no entry names a prefab of its
	/// own name.
	/// </summary>
	public class AssetRegistry : Singleton<AssetRegistry>
	{
		private readonly Dictionary<string, string> _assetNames = new Dictionary<string, string>();

		public void SetAssetName(string key, string assetName)
		{
			_assetNames[key] = assetName;
		}

		public string GetAssetName(string key)
		{
			string assetName;
			return _assetNames.TryGetValue(key, out assetName) ? assetName : key;
		}
	}
}
