using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

/// <summary>
/// Freezes the scene behind full-screen UI. PauseAndDisplay renders every camera once into the
/// snapshot texture, which stands for the scene while the cameras are paused; ResumeAndHide resumes
/// them. Repeated calls while paused (or while running) do nothing more.
/// MainCanvasSnapshotter is the one on the main view manager, added there when first asked for.
/// Callers in namespace Belsavel.UI reach it through Belsavel.UI.Snapshotter.MainCanvasSnapshotter.
/// </summary>
public class Snapshotter : MonoBehaviour
{
	static Snapshotter _mainCanvasSnapshotter;

	RenderTexture _snapshot;
	bool _isPaused;

	public static Snapshotter MainCanvasSnapshotter
	{
		get
		{
			if (_mainCanvasSnapshotter == null)
			{
				_mainCanvasSnapshotter = ViewManagerRegistry.MainViewManager.GetOrAddComponent<Snapshotter>();
			}
			return _mainCanvasSnapshotter;
		}
	}

	public void PauseAndDisplay()
	{
		if (_isPaused)
		{
			return;
		}
		_isPaused = true;

		if (_snapshot == null)
		{
			_snapshot = new RenderTexture(Screen.width, Screen.height, 24);
		}
		CameraUtils.RenderAllCamerasToTexture(_snapshot);
		CameraUtils.PauseAllCameras();
	}

	public void ResumeAndHide()
	{
		if (!_isPaused)
		{
			return;
		}
		_isPaused = false;

		CameraUtils.ResumeAllCameras();
	}
}
