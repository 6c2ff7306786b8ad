using System.Collections;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Core
{
	public class MaterialLoader : MonoBehaviour
	{
		public static void LoadMaterialOnObjectWithRenderer(GameObject onObject, string materialName, MeshRenderer meshRenderer, System.Action<Material> callback = null)
		{
			if (meshRenderer == null)
			{
				return;
			}

			if (onObject == null)
			{
				return;
			}

			// Gives the renderer a placeholder while loading so it never draws with no material.
			if (meshRenderer.material == null)
			{
				if (_defaultClearMaterial == null)
				{
					_defaultClearMaterial = Resources.Load("default_material") as Material;
				}

				meshRenderer.material = _defaultClearMaterial;
			}

			// The renderer keeps its current material when loading fails; the callback still runs
			// with null.
			LoadMaterialOnObject(onObject, materialName, (Material material) =>
			{
				if (material != null)
				{
					meshRenderer.material = material;
				}

				if (callback != null)
				{
					callback(material);
				}
			});
		}

		/// <summary>
		/// This function add a MaterialLoader component onto onObject
		/// </summary>
		/// <param name="onObject">Game object to manage the loading</param>
		/// <param name="materialName">The name of the material to be loaded.</param>
		/// <param name="callback">Callback invoked with the loaded material, or null if loading failed.</param>
		public static void LoadMaterialOnObject(GameObject onObject, string materialName, System.Action<Material> callback)
		{
			// One MaterialLoader per object is reused, and coroutines stop if the object is
			// deactivated, leaving the callback uncalled.
			var loader = onObject.GetOrAddComponent<MaterialLoader>();
			loader.LoadMaterial(materialName, callback);
		}

		private void LoadMaterial(string materialName, System.Action<Material> callback)
		{
			StartCoroutine(LoadMaterialAsync(materialName, callback));
		}

		IEnumerator LoadMaterialAsync(string materialName, System.Action<Material> callback)
		{
			// The name gets a .mat suffix; callers pass the bare material name.
			AssetLoadRequest request = AssetManager.Instance.LoadAsset(materialName + ".mat", true);
			yield return StartCoroutine(request);
			Material material = null;
			if (string.IsNullOrEmpty(request.Error))
			{
				material = request.Asset<Material>();
			}
			if (callback != null)
			{
				callback(material);
			}
		}

		private static Material _defaultClearMaterial;
	}

}
