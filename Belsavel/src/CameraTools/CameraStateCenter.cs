using UnityEngine;

namespace Belsavel.CameraTools
{
/// <summary>
/// Centres the camera on a board position: the camera glides, keeping its height and angle, until
/// the point is in the middle of the view, and stays there. A drag hands the camera back to the
/// state it came from, which then takes the drag.
/// </summary>
public class CameraStateCenter : CameraStateBehaviour {

	public float speed = 4f;

	private Vector3 _destination;
	private CameraState _previousState = CameraState.PlaneLocomotion;

	public override CameraState StateID
	{
		get { return CameraState.CenterPosition; }
	}

	public void CenterBoardPosition(Vector3 boardPosition, CameraState previousState)
	{
		// The centre state itself is not a state to go back to.
		_previousState = previousState == CameraState.CenterPosition ? _previousState : previousState;

		// The camera keeps its height: it moves to the point of the ray through boardPosition,
		// along its view direction, at its own height.
		Vector3 forward = transform.forward;
		if (Mathf.Approximately(forward.y, 0f))
		{
			_destination = new Vector3(boardPosition.x, transform.position.y, boardPosition.z);
			return;
		}
		float distance = (boardPosition.y - transform.position.y) / forward.y;
		_destination = boardPosition - forward * distance;
	}

	public override void OnEnterState()
	{
		_destination = transform.position;
	}

	public override void OnFixedUpdateState()
	{
		transform.position = Vector3.Lerp(transform.position, _destination, speed * Time.deltaTime);
	}

	public override void MoveCameraTarget(Vector3 deltaMovementVector)
	{
		var previous = Controller.ChangeState(_previousState);
		if (previous != this)
		{
			previous.MoveCameraTarget(deltaMovementVector);
		}
	}

	public override void ZoomCameraTarget(float deltaMagnitudeDiff, Vector2 zoomCenter)
	{
		var previous = Controller.ChangeState(_previousState);
		if (previous != this)
		{
			previous.ZoomCameraTarget(deltaMagnitudeDiff, zoomCenter);
		}
	}
}

}
