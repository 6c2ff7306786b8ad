using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Reads the device's touches. A touch is down on the frame its first finger begins and up on the
/// frame its last finger lifts; the position is the average of the fingers still on the screen
/// (of all fingers on the frame they lift).
/// </summary>
public class DeviceTouchHandler : ITouchHandler {
	public bool IsTouchDown {
		get {
			if(Input.touchCount == 0) {
				return false;
			}
			// Every finger on the screen began this frame: nothing was held before.
			foreach(var touch in Input.touches) {
				if(touch.phase != TouchPhase.Began) {
					return false;
				}
			}
			return true;
		}
	}

	public bool IsTouchUp {
		get { return Input.touchCount > 0 && ActiveTouchCount == 0; }
	}

	public bool IsTouching {
		get { return ActiveTouchCount > 0; }
	}

	public int TouchCount {
		get { return Input.touchCount; }
	}

	public Vector2 TouchPosition {
		get {
			var touches = Input.touches;
			if(touches.Length == 0) {
				return Vector2.zero;
			}
			bool anyActive = ActiveTouchCount > 0;
			Vector2 sum = Vector2.zero;
			int count = 0;
			foreach(var touch in touches) {
				if(anyActive && !IsActive(touch)) {
					continue;
				}
				sum += touch.position;
				count++;
			}
			return sum / count;
		}
	}

	private static bool IsActive(Touch touch) {
		return touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
	}

	private int ActiveTouchCount {
		get {
			int count = 0;
			foreach(var touch in Input.touches) {
				if(IsActive(touch)) {
					count++;
				}
			}
			return count;
		}
	}
}

/****************************************************************/
}
