/*
 * Applies one action (rendering into a texture, pausing or resuming) to each active and enabled
 * camera that is not in the optional exclusion list.
 */
using System;
using System.Linq;


namespace Belsavel.Core
{
public class CameraUtils
{
	public static void RenderAllCamerasToTexture(UnityEngine.RenderTexture texture, UnityEngine.Camera[] excludedCameras = null)
	{
		foreach (var camera in UnityEngine.Camera.allCameras)
		{
			if (!camera.isActiveAndEnabled)		continue;
			if (excludedCameras != null && excludedCameras.Contains(camera))		continue;

			var originalTexture = camera.targetTexture;

			camera.targetTexture = texture;
			camera.Render();
			// Each camera's own target is restored after the forced render, so the cameras draw
			// into the shared texture one after another in allCameras order.
			camera.targetTexture = originalTexture;
		}
	}

	public static void PauseAllCameras(UnityEngine.Camera[] excludedCameras = null)
	{
		foreach (var camera in UnityEngine.Camera.allCameras)
		{
			// Cameras that are already disabled are skipped, so they are neither paused here nor
			// resumed later.
			if (!camera.isActiveAndEnabled)		continue;
			if (excludedCameras != null && excludedCameras.Contains(camera))		continue;

			camera.Pause();
		}
	}

	public static void ResumeAllCameras(UnityEngine.Camera[] excludedCameras = null)
	{
		foreach (var camera in UnityEngine.Camera.allCameras)
		{
			if (!camera.isActiveAndEnabled)		continue;
			if (excludedCameras != null && excludedCameras.Contains(camera))		continue;

			camera.Resume();
		}
	}

}


}
