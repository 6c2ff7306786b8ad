using UnityEngine;

namespace Belsavel.CameraTools
{
/// <summary>
/// The free camera: a drag moves it over the ground plane by the projected finger movement, and a
/// pinch moves it along its view direction, kept between minHeight and maxHeight.
/// </summary>
public class CameraStatePlaneLocomotion : CameraStateBehaviour {

	public float zoomSpeed = 0.05f;
	public float minHeight = 5f;
	public float maxHeight = 60f;

	public override CameraState StateID
	{
		get { return CameraState.PlaneLocomotion; }
	}

	public override void MoveCameraTarget(Vector3 deltaMovementVector)
	{
		// The ground delta is horizontal; the height stays as it is.
		deltaMovementVector.y = 0;
		transform.position += deltaMovementVector;
	}

	/// <summary>
	/// A positive difference (fingers closing) moves the camera back, a negative one moves it in.
	/// </summary>
	public override void ZoomCameraTarget(float deltaMagnitudeDiff, Vector2 zoomCenter)
	{
		Vector3 forward = transform.forward;
		Vector3 target = transform.position - forward * (deltaMagnitudeDiff * zoomSpeed);

		if (target.y < minHeight || target.y > maxHeight)
		{
			// Stop at the limit along the same line rather than leaving it.
			if (Mathf.Approximately(forward.y, 0f))
			{
				return;
			}
			float limit = target.y < minHeight ? minHeight : maxHeight;
			target = transform.position + forward * ((limit - transform.position.y) / forward.y);
		}

		transform.position = target;
	}
}

}
