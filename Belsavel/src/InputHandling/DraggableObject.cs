using UnityEngine;
using UnityEngine.EventSystems;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Lets the pointer drag its object. The object follows the point that TargetPosition gives for
/// the pointer; "OnDragStarted", "OnDragUpdated" and "OnDragEnded" are sent to the object, with
/// this component as argument, as the drag begins, moves and ends. The base class moves nothing.
/// The touch that drags an object no longer moves the camera (it is invalidated for TouchInput).
/// </summary>
public class DraggableObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	private bool _dragging;
	/// <summary>
	/// Where the object sits relative to the point under the pointer when the drag began, so it
	/// does not jump to the pointer.
	/// </summary>
	private Vector3 _grabOffset;

	public void OnBeginDrag(PointerEventData eventData) {
		Vector3 point;
		_grabOffset = TargetPosition(eventData.position, out point) ? transform.position - point : Vector3.zero;
		_dragging = true;
		TouchInput.Instance.InvalidateCurrentTouch();
		gameObject.SendMessage("OnDragStarted", this, SendMessageOptions.DontRequireReceiver);
	}

	public void OnDrag(PointerEventData eventData) {
		if(!_dragging) {
			return;
		}
		Vector3 point;
		if(TargetPosition(eventData.position, out point)) {
			transform.position = point + _grabOffset;
		}
		gameObject.SendMessage("OnDragUpdated", this, SendMessageOptions.DontRequireReceiver);
	}

	public void OnEndDrag(PointerEventData eventData) {
		if(!_dragging) {
			return;
		}
		_dragging = false;
		gameObject.SendMessage("OnDragEnded", this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The world point under the screen point, or false when there is none.
	/// </summary>
	protected virtual bool TargetPosition(Vector2 screenPoint, out Vector3 point) {
		point = transform.position;
		return false;
	}
}

/****************************************************************/
}
