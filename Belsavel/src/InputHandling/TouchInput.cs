/*
 * Turns the per-frame state of a touch handler into a single stream of touch events with began,
 * moved or stationary, ended and cancelled phases. Update runs each frame, picks the phase from
 * the handler's down, touching and up flags, and keeps the last position to work out a per-frame
 * delta. It fires validated and unvalidated static events, which all share one reused
 * TouchEventData. Validators can reject a touch when it starts, and InvalidateCurrentTouch can
 * reject it partway through. TouchUtils reads Unity's Input touches directly to measure two-finger
 * pinch and rotation.
 */
using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

public class TouchInput : Singleton<TouchInput> {
	/// <summary>
	/// Every call hands listeners the same TouchEventData instance, which the next event
	/// overwrites; a listener that keeps values must copy the vectors.
	/// </summary>
	public delegate void TouchEvent(TouchEventData data);
	public class TouchEventData {
		private Vector2 _lastTouchPosition = new Vector2();
		public Vector2 LastTouchPosition { get { return _lastTouchPosition; } }

		private Vector2 _touchPosition = new Vector2();
		public Vector2 TouchPosition { get { return _touchPosition; } }

		private Vector2 _touchDelta = new Vector2();
		public Vector2 TouchDelta { get { return _touchDelta; } }

		public TouchEventData() { }
		public TouchEventData(Vector2 lastTouchPosition, Vector2 touchPosition, Vector2 touchDelta) {
			SetValues (lastTouchPosition, touchPosition, touchDelta);
		}

		/// <summary>
		/// Overwrites all three vectors in place, so earlier values held through this object are
		/// lost.
		/// </summary>
		public void SetValues(Vector2 lastTouchPosition, Vector2 touchPosition, Vector2 touchDelta) {
			this._lastTouchPosition.x = lastTouchPosition.x;
			this._lastTouchPosition.y = lastTouchPosition.y;
			this._touchPosition.x = touchPosition.x;
			this._touchPosition.y = touchPosition.y;
			this._touchDelta.x = touchDelta.x;
			this._touchDelta.y = touchDelta.y;
		}
	}

	// Inspectable

	public System.Collections.Generic.List<TouchValidator> touchValidators = new System.Collections.Generic.List<TouchValidator>();

	/////////////////////////

	public static event TouchEvent TouchBegin = delegate{};
	public static event TouchEvent TouchMove = delegate{};
	public static event TouchEvent TouchEnd = delegate{};
	public static event TouchEvent TouchCancel = delegate{};
	
	/// <summary>
	/// These fire for every touch whatever the validators say; the empty delegate initializers let
	/// Update invoke every event without null checks.
	/// </summary>
	public static event TouchEvent UnvalidatedTouchBegin = delegate{};
	public static event TouchEvent UnvalidatedTouchMove = delegate{};
	public static event TouchEvent UnvalidatedTouchEnd = delegate{};
	public static event TouchEvent UnvalidatedTouchCancel = delegate{};
	
	int _lastTouchCount = 0;
	bool _touchCountChanged = false;

	/// <summary>
	/// Starts as Canceled, so Phase reports Canceled until the first touch.
	/// </summary>
	TouchPhase _simulatedTouchPhase = TouchPhase.Canceled;
	Vector2 _simulatedTouchDelta = new Vector2(0, 0);
	Vector2 _simulatedLastTouchPosition = new Vector2(0, 0);

	/// <summary>
	/// Gates TouchMove; it is cleared by a failed check at begin or by InvalidateCurrentTouch, and
	/// set again on end or cancel.
	/// </summary>
	bool _initialTouchValid = true;
	// Whether the current touch passed the validators when it began; one invalidated later has
	// had its begin, so it still gets its end.
	bool _touchBeganValid = true;

	/// <summary>
	/// The handler is created on first access, and Application.isEditor decides which kind.
	/// </summary>
	ITouchHandler _touchHandler = null;
	ITouchHandler TouchHandler {
		get {
			if(_touchHandler == null) {
				if(Application.isEditor) {
					_touchHandler = new EditorTouchHandler();
				} else {
					_touchHandler = new DeviceTouchHandler();
				}
			}
			return _touchHandler;
		}
	}

	TouchEventData _touchEventData = new TouchEventData();

	/// <summary>
	/// Components on the same GameObject fill the list only when the inspector left it empty.
	/// </summary>
	void Awake() {
		if(touchValidators.Count == 0) {
			var validators = gameObject.GetComponents<TouchValidator>();
			foreach(var validator in validators) {
				touchValidators.Add(validator);
			}
		}
	}

	public static bool IsTouchDown { get { return Instance.TouchHandler.IsTouchDown; }}
	public static bool IsTouchUp { get { return Instance.TouchHandler.IsTouchUp; }}
	public static bool IsTouching { get { return Instance.TouchHandler.IsTouching; }}
	public static int TouchCount { get { return Instance.TouchHandler.TouchCount; }}
	public static Vector2 TouchPosition { get { return Instance.TouchHandler.TouchPosition; }}
	public static bool TouchCountChanged { get { return Instance._touchCountChanged; } }
	
	/// <summary>
	/// The delta comes from the last Update, not from the handler. Example: with a baseline of
	/// (100,50) and a current position of (110,50), the delta is (10,0) and PreviousTouchPosition
	/// is (100,50).
	/// </summary>
	public static Vector2 TouchDeltaPosition { get { return Instance._simulatedTouchDelta; } }
	public static Vector2 PreviousTouchPosition { get { return TouchPosition - TouchDeltaPosition; } }
	public static TouchPhase Phase { get { return Instance._simulatedTouchPhase; } }

	/// <summary>
	/// Suppresses TouchMove for the rest of this touch and zeroes the delta, but leaves
	/// _touchBeganValid alone.
	/// </summary>
	public void InvalidateCurrentTouch() {
		_initialTouchValid = false;
		ResetSimulatedTouch();
	}

	/// <summary>
	/// Each active and enabled validator must accept the current position, and the first rejection
	/// ends the check; with no validators every touch passes.
	/// </summary>
	private bool IsTouchValid {
		get  {
			var point = TouchPosition;
			foreach(var validator in touchValidators) {
				if(validator.isActiveAndEnabled && !validator.IsTouchValid(point)) {
        			return false;
				}
			}
			return true;
		}
	}
	
	/// <summary>
	/// Makes the current position the baseline, so the next delta is measured from here and a jump
	/// is not reported as movement.
	/// </summary>
	void ResetSimulatedTouch() {
		_simulatedLastTouchPosition = TouchPosition;
		_simulatedTouchDelta = Vector2.zero;
	}
	
	void Update() {
		// Compared before _lastTouchCount updates, so this is true for one frame when a finger is
		// added or lifted.
		_touchCountChanged = TouchCount != _lastTouchCount;
		_lastTouchCount = TouchCount;

		// The branches are tried in order: down, touching, up, then neither. The final branch runs
		// on every frame with no touch, so cancel events fire on each idle frame.
		if(IsTouchDown) {
			ResetSimulatedTouch();
			_simulatedTouchPhase = TouchPhase.Began;
			
			if (IsTouchValid) {
				_touchEventData.SetValues(_simulatedLastTouchPosition, TouchPosition, _simulatedTouchDelta);
				TouchBegin(_touchEventData);
				_initialTouchValid = true;
			}
			else {
				_initialTouchValid = false;
			}
			_touchBeganValid = _initialTouchValid;
			
			// Fires after TouchBegin, whether or not validation passed.
			UnvalidatedTouchBegin(_touchEventData);
		} else if (IsTouching) {
			// When the finger count changes the handler's position can jump. Example: going from
			// (100,100) to (300,100) as a second finger lands is reported as delta (0,0),
			// Stationary.
			if (_touchCountChanged) {
				ResetSimulatedTouch();
			} else {
				// Example: a baseline of (100,50) and a current position of (104,53) give delta
				// (4,3) and phase Moved.
				_simulatedTouchDelta = TouchPosition - _simulatedLastTouchPosition;
			}

			_touchEventData.SetValues(_simulatedLastTouchPosition, TouchPosition, _simulatedTouchDelta);

			if(_simulatedTouchDelta.x != 0 || _simulatedTouchDelta.y != 0) {
				_simulatedTouchPhase = TouchPhase.Moved;
			} else {
				_simulatedTouchPhase = TouchPhase.Stationary;
			}
			
			if (_initialTouchValid) {
				TouchMove(_touchEventData);
			}
			
			UnvalidatedTouchMove(_touchEventData);
			
			// The baseline moves only after the events, so listeners see the old one as
			// LastTouchPosition.
			_simulatedLastTouchPosition = TouchPosition;
		} else if (IsTouchUp) {
			ResetSimulatedTouch();
			
			// The end event reports the same position as both last and current, with a zero delta.
			_touchEventData.SetValues(_simulatedLastTouchPosition, _simulatedLastTouchPosition, _simulatedTouchDelta);
			if (_touchBeganValid) {
				TouchEnd(_touchEventData);
			}
			UnvalidatedTouchEnd(_touchEventData);
			
			_simulatedTouchPhase = TouchPhase.Ended;
			
			_initialTouchValid = true;
		} else {
			ResetSimulatedTouch();
			
			_touchEventData.SetValues(_simulatedLastTouchPosition, _simulatedLastTouchPosition, _simulatedTouchDelta);
			// Cancel events are not gated by validation.
			TouchCancel(_touchEventData);
			UnvalidatedTouchCancel(_touchEventData);
			
			_simulatedTouchPhase = TouchPhase.Canceled;
			
			_initialTouchValid = true;
		}
	}
}

/****************************************************************/

public class TouchUtils {
	/// <summary>
	/// Previous positions are rebuilt as position minus deltaPosition. A positive result means the
	/// touches moved closer: a previous distance of 200 and a current one of 150 give 50. An
	/// out-of-range index gives 0.
	/// </summary>
	public static float GetPinchDistanceChange(int firstTouchIndex, int secondTouchIndex) {
		if(Input.touchCount <= firstTouchIndex || Input.touchCount <= secondTouchIndex) {
			return 0;
		}
		
		Touch first = Input.GetTouch(firstTouchIndex);
		Touch second = Input.GetTouch(secondTouchIndex);

		Vector2 fPrevPos = first.position - first.deltaPosition;
		Vector2 sPrevPos = second.position - second.deltaPosition;
		
		float previousDistance, currentDistance, difference;

		previousDistance = (fPrevPos - sPrevPos).magnitude;
		currentDistance = (first.position - second.position).magnitude;

		difference = previousDistance - currentDistance;
		return difference;
	}

	/// <summary>
	/// Returns the midpoint of the previous-frame positions, not the current ones. Example:
	/// (100,100) and (300,100) give (200,100).
	/// </summary>
	public static Vector2 GetPinchCenter(int firstTouchIndex, int secondTouchIndex) {
		if(Input.touchCount <= firstTouchIndex || Input.touchCount <= secondTouchIndex) {
			return Vector2.zero;
		}
		
		Touch first = Input.GetTouch(firstTouchIndex);
		Touch second = Input.GetTouch(secondTouchIndex);
		Vector2 fPrevPos = first.position - first.deltaPosition;
		Vector2 sPrevPos = second.position - second.deltaPosition;
		return (fPrevPos + sPrevPos) * 0.5f;
	}

	//Returns the change in radians between the first and second touches
	public static float GetAngleChange(int firstTouchIndex, int secondTouchIndex) {
		Touch first = Input.GetTouch(firstTouchIndex);
		Touch second = Input.GetTouch(secondTouchIndex);

		Vector2 fPrevPos = first.position - first.deltaPosition;
		Vector2 sPrevPos = second.position - second.deltaPosition;

		Vector2 prevDiff = fPrevPos - sPrevPos;
		Vector2 currDiff = first.position - second.position;

		prevDiff.Normalize();
		currDiff.Normalize();
		
		// Acos gives an unsigned angle from 0 to π; a dot product pushed outside [-1,1] by float
		// error yields NaN, which is returned as 0.
		float cosDist = Mathf.Acos(Vector2.Dot(prevDiff, currDiff));
		if (double.IsNaN(cosDist)) {
			return 0;
		}
		
		// The 2D cross product sets the sign. Example: previous (1,0) and current (0,1) give a
		// cross of 1, so the result is +π/2, counter-clockwise.
		if (((prevDiff.x * currDiff.y) - (prevDiff.y * currDiff.x)) < 0) {
			cosDist *= (-1);
		}
		
		return cosDist;
	}
}

/****************************************************************/

public abstract class TouchValidator : MonoBehaviour {
	/// <summary>
	/// The default accepts every point; TouchInput consults a validator only while it is active and
	/// enabled.
	/// </summary>
	public virtual bool IsTouchValid(Vector2 point) {
		return true;
	}
}

/****************************************************************/
}
