using System;
using UnityEngine;

namespace Belsavel.CameraTools
{
/// <summary>
/// Moves the camera smoothly to a destination and holds it there, ignoring input, until another
/// state is chosen. The arrival callback runs once, on the fixed update that reaches the
/// destination.
/// </summary>
public class CameraStateAnimateTo : CameraStateBehaviour {

	/// <summary>
	/// Fraction of the remaining distance covered per second; the last centimetre snaps.
	/// </summary>
	public float speed = 4f;

	private Vector3 _destination;
	private Action _onArrived;

	public override CameraState StateID
	{
		get { return CameraState.AnimateTo; }
	}

	public bool HasReachedDestination { get; private set; }

	public void AnimateTo(Vector3 destination, Action onArrived)
	{
		_destination = destination;
		_onArrived = onArrived;
		HasReachedDestination = false;
	}

	public override void OnEnterState()
	{
		// Entered without a destination, the camera stays where it is.
		_destination = transform.position;
		_onArrived = null;
		HasReachedDestination = false;
	}

	public override void OnFixedUpdateState()
	{
		if (HasReachedDestination)
		{
			return;
		}

		transform.position = Vector3.Lerp(transform.position, _destination, speed * Time.deltaTime);

		if (Vector3.Distance(transform.position, _destination) > 0.01f)
		{
			return;
		}

		transform.position = _destination;
		HasReachedDestination = true;

		var onArrived = _onArrived;
		_onArrived = null;
		if (onArrived != null)
		{
			onArrived();
		}
	}
}

}
