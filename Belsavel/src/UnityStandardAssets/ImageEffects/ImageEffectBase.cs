using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[RequireComponent (typeof(Camera))]
	[AddComponentMenu("")]
	public class ImageEffectBase : MonoBehaviour
	{

		public Shader shader;
		private Material m_Material;

		// Called when start
		protected virtual void Start()
		{
			// Disable if we don't support image effects
			if (!SystemInfo.supportsImageEffects)
			{
				enabled = false;
				return;
			}

			// Disable the image effect if the shader can't
			// run on the users graphics card
			if (!shader || !shader.isSupported)
				enabled = false;
		}


		protected Material material {
			get {
				if (m_Material == null)
				{
					m_Material = new Material(shader);
					m_Material.hideFlags = HideFlags.HideAndDontSave;
				}
				return m_Material;
			} 
		}

		/// <summary>
		/// The hidden material is not cleaned up by scene unloads, so it is destroyed whenever the
		/// effect turns off and rebuilt lazily when needed.
		/// </summary>
		protected virtual void OnDisable()
		{
			if(m_Material)
			{
				DestroyImmediate(m_Material);
			}
		}
	}
}
