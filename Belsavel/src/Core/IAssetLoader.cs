using System.Collections;

namespace Belsavel.Core
{
	/// <summary>
	/// A source of assets by name for AssetManager: the Resources folder or one downloaded asset
	/// bundle.
	/// </summary>
	public interface IAssetLoader
	{
		string Name { get; }

		AssetLoadRequest LoadAsset(string assetName);

		/// <summary>
		/// May return null when there is nothing to preload.
		/// </summary>
		IEnumerator PreloadAssets();

		/// <summary>
		/// True when the loader unloaded itself because it had been idle too long.
		/// </summary>
		bool UnloadIfNecessary();

		void Unload();
	}
}
