using UnityEngine;

namespace Belsavel.ParticleSystem
{
	/// <summary>
	/// A particle effect to play: the prefab's name, where relative to its object, and for how long.
	/// </summary>
	public class ParticleDescriptor
	{
		public string prefabName;
		public Vector3 offset;
		public float duration;

		public ParticleDescriptor(string prefabName, float duration)
		{
			this.prefabName = prefabName;
			this.duration = duration;
		}
	}
}
