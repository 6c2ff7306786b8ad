using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Turns pointer presses on its object (through the camera's raycaster and the object's box
/// collider) into messages sent to the listener (its own object by default), each with this
/// component as argument: tapEventPrefix + "OnObjectTapEnded" for a press released without a
/// drag; "OnObjectTapHoldStarted" once a press has been held for holdDelay seconds, and
/// "OnObjectTapHoldEnded" when that press ends. While disabled is set no object sends anything.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TappableObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler {
	/// <summary>
	/// Set by a mode that takes over taps (see ISelectionMode); empty otherwise.
	/// </summary>
	public static string tapEventPrefix = string.Empty;
	public static bool disabled = false;

	public GameObject listener;
	public float holdDelay = 0.2f;
	/// <summary>
	/// Screen distance, in pixels, past which a press counts as a drag rather than a tap.
	/// </summary>
	public float dragThreshold = 20f;

	private bool _pressed;
	private bool _dragged;
	private bool _holding;
	private Vector2 _pressPosition;

	private GameObject Listener {
		get { return listener != null ? listener : gameObject; }
	}

	public void OnPointerDown(PointerEventData eventData) {
		OnTouchDown(eventData.position);
	}

	public void OnPointerUp(PointerEventData eventData) {
		if(!_pressed) {
			return;
		}
		_pressed = false;
		StopAllCoroutines();

		if(Vector2.Distance(_pressPosition, eventData.position) > dragThreshold) {
			_dragged = true;
		}

		if(_holding) {
			_holding = false;
			Send("OnObjectTapHoldEnded");
		}

		if(!_dragged) {
			Send(tapEventPrefix + "OnObjectTapEnded");
		}
	}

	public void OnBeginDrag(PointerEventData eventData) {
		_dragged = true;
	}

	private void OnTouchDown(Vector2 position) {
		if(disabled) {
			return;
		}
		_pressed = true;
		_dragged = false;
		_holding = false;
		_pressPosition = position;
		StopAllCoroutines();
		StartCoroutine(WaitForHold());
	}

	private IEnumerator WaitForHold() {
		yield return new WaitForSeconds(holdDelay);
		if(_pressed && !_dragged && !disabled) {
			_holding = true;
			Send("OnObjectTapHoldStarted");
		}
	}

	private void OnDisable() {
		_pressed = false;
		_holding = false;
	}

	private void Send(string message) {
		if(disabled) {
			return;
		}
		Listener.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
	}
}

/****************************************************************/
}
