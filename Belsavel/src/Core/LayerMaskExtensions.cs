using UnityEngine;

namespace Belsavel.Core
{
	public static class LayerMaskExtensions
	{
		/// <summary>
		/// The mask with the bit of each named layer set; unknown names add nothing.
		/// </summary>
		public static int NamesToMask(params string[] layerNames)
		{
			return LayerMask.GetMask(layerNames);
		}
	}
}
