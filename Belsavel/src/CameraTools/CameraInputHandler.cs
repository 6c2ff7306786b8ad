/*
 * Turns touch drags into camera pans and pinches into zooms on a CameraController. Both screen
 * positions of a drag are cast onto this object's collider, and the difference between the two hit
 * points becomes the pan vector. Pinch changes are divided by a screen-size factor first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Belsavel.InputHandling;


namespace Belsavel.CameraTools
{
[RequireComponent(typeof(Collider))]
public class CameraInputHandler : MonoBehaviour , IScrollHandler {

	Collider _groundCollider;
	
	public CameraController _cameraController;

	float _screenResolutionMultipiler;
	
	void Awake()
	{
	 	_groundCollider = gameObject.GetComponent<Collider>();
		
		Vector2 resolution = new Vector2(Screen.width, Screen.height);
		// This is the screen diagonal over 2000. For example, 1920x1080 gives about 2203/2000 ≈
		// 1.10, so pinch distances in pixels become comparable across resolutions.
		_screenResolutionMultipiler = resolution.magnitude / 2000.0f;
		
		TouchInput.TouchMove += HandleTouchMove;
		TouchInput.TouchEnd += HandleTouchEnd;
	}
	
	void OnDestroy()
	{
		TouchInput.TouchMove -= HandleTouchMove;
		TouchInput.TouchEnd -= HandleTouchEnd;
	}

	public bool Raycast(Ray lookAtRay, out Vector3 lookAtPoint) {

		RaycastHit hit = new RaycastHit();
		
		if (_groundCollider.Raycast(lookAtRay, out hit, Mathf.Infinity))
		{
			lookAtPoint = hit.point;
			return true;
		}
		else
		{
			lookAtPoint = new Vector3();
			return false;
		}
		
	
	}
	

	
	public void Update()
	{
	}
	
	public void OnScroll(PointerEventData eventData)
	{
	}
	

	
	public void HandleTouchMove(TouchInput.TouchEventData eventData)
	{
		Vector3 pos = GetProjectedMouseChange(eventData.LastTouchPosition, eventData.TouchPosition);	
		// Touches 0 and 1 are read as the pinch pair. Any nonzero change makes the event a zoom,
		// and the pan computed above is dropped.
		float pinchDistanceChange = TouchUtils.GetPinchDistanceChange(0,1); 
		pinchDistanceChange /= this._screenResolutionMultipiler;
		
		
		if (pinchDistanceChange != 0.0f)
		{
			_cameraController.ZoomCameraTarget(pinchDistanceChange, TouchUtils.GetPinchCenter(0, 1));
		}
		else
		{
			_cameraController.MoveCameraTarget(pos);
		}
	}

	public void HandleTouchEnd(TouchInput.TouchEventData eventData)
	{
		_cameraController.HandleEndMovment();
	}
	
	
	Vector3 GetProjectedMouseChange (Vector3 lastPosition, Vector3 currentPosition) {
		Ray startingRay = _cameraController.ScreenPointToRay(lastPosition);
		Ray newRay = _cameraController.ScreenPointToRay(currentPosition);
		 
		Vector3 groundStartingPosition, groundNewPosition;
		
		if (this.Raycast(startingRay, out groundStartingPosition) && 
		    this.Raycast(newRay, out groundNewPosition))
		{
			// This is the previous hit minus the current hit. A drag from ground point (5,0,0) to
			// (3,0,0) yields (2,0,0).
			return (groundStartingPosition - groundNewPosition);
		 	
		}
		// If either ray misses the collider, the pan is zero.
		return new Vector3(0,0,0) ;
	}
}

}
