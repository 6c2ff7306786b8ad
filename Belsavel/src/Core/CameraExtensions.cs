using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	public static class CameraExtensions
	{
		/// <summary>
		/// The culling mask each paused camera had; a paused camera stays enabled but draws nothing.
		/// </summary>
		private static Dictionary<Camera, int> _pausedCullingMasks = new Dictionary<Camera, int>();

		public static void Pause(this Camera camera)
		{
			if (_pausedCullingMasks.ContainsKey(camera))
			{
				return;
			}
			_pausedCullingMasks[camera] = camera.cullingMask;
			camera.cullingMask = 0;
		}

		/// <summary>
		/// Gives a paused camera back its culling mask; a camera that is not paused is left as it is.
		/// </summary>
		public static void Resume(this Camera camera)
		{
			int cullingMask;
			if (_pausedCullingMasks.TryGetValue(camera, out cullingMask))
			{
				_pausedCullingMasks.Remove(camera);
				camera.cullingMask = cullingMask;
			}
		}

		public static void LayerCullingHide(this Camera camera, LayerMaskSingle layer)
		{
			camera.cullingMask &= ~(1 << layer.valueIndex);
		}

		public static void LayerCullingShow(this Camera camera, LayerMaskSingle layer)
		{
			camera.cullingMask |= 1 << layer.valueIndex;
		}
	}
}
