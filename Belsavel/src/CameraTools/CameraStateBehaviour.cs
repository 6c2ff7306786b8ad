using UnityEngine;

namespace Belsavel.CameraTools
{
/// <summary>
/// One state of the camera state machine, a component beside the CameraController that drives it.
/// The controller forwards input and the fixed update to whichever state is current; the default
/// handlers ignore them.
/// </summary>
public abstract class CameraStateBehaviour : MonoBehaviour {

	public enum CameraState
	{
		PlaneLocomotion,
		CenterPosition,
		AnimateTo
	}

	/// <summary>
	/// Key of this state in the controller; each state component on the camera has its own.
	/// </summary>
	public abstract CameraState StateID { get; }

	public CameraState GetStateID()
	{
		return StateID;
	}

	protected CameraController Controller
	{
		get { return GetComponent<CameraController>(); }
	}

	public virtual void OnEnterState() {}

	public virtual void OnExitState() {}

	public virtual void OnFixedUpdateState() {}

	public virtual void MoveCameraTarget(Vector3 deltaMovementVector) {}

	public virtual void ZoomCameraTarget(float deltaMagnitudeDiff, Vector2 zoomCenter) {}

	public virtual void HandleEndMovment() {}
}

}
