using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Turns its object about the local y axis. RotateObject adds to the target angle and the object
/// turns towards it at rotationSpeed degrees a second; SnapToTarget ends the turn at once. When a
/// turn ends, "OnObjectRotated" is sent to the object with this component.
/// </summary>
public class RotatableObject : MonoBehaviour {
	public float rotationSpeed = 360f;

	private bool _isRotating;
	private float _remainingAngle;

	public bool IsRotating { get { return _isRotating; } }

	public void RotateObject(float degrees) {
		_remainingAngle += degrees;
		_isRotating = true;
	}

	void Update() {
		if (!_isRotating) { return; }

		float step = rotationSpeed * Time.deltaTime;
		if (step <= 0f || Mathf.Abs(_remainingAngle) <= step) {
			SnapToTarget();
			return;
		}

		step = _remainingAngle > 0f ? step : -step;
		TurnBy(step);
		_remainingAngle -= step;
	}

	/// <summary>
	/// Does nothing when no turn is under way.
	/// </summary>
	public void SnapToTarget() {
		if (!_isRotating) { return; }

		TurnBy(_remainingAngle);
		_remainingAngle = 0f;
		_isRotating = false;

		// The yaw is rounded so repeated turns do not drift, e.g. 89.9997 becomes 90.
		Vector3 euler = transform.localEulerAngles;
		transform.localRotation = Quaternion.Euler(euler.x, Mathf.Round(euler.y), euler.z);

		gameObject.SendMessage("OnObjectRotated", this, SendMessageOptions.DontRequireReceiver);
	}

	private void TurnBy(float degrees) {
		transform.localRotation = Quaternion.Euler(0f, degrees, 0f) * transform.localRotation;
	}
}
}
