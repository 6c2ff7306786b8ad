/*
 * Sends pan, zoom and end-of-gesture calls to whichever CameraStateBehaviour on the same object is
 * current, and raises static start and end events around each gesture. Start collects the state
 * components into a dictionary keyed by StateID and enters StartingState. ChangeState exits the
 * old state before it enters the new one. A static reference to the most recently awoken instance
 * backs the layer-mask helpers, which read or write the PhysicsRaycaster on that instance's
 * object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;


namespace Belsavel.CameraTools
{
public class CameraController : MonoBehaviour {

	[SerializeField]
	private Camera attachedCamera;
	
	/// <summary>
	/// These start with empty delegates, so raising them needs no null check.
	/// </summary>
	public static event System.Action OnCamerMoveStarted = delegate {};
	public static event System.Action OnCamerMoveEnded = delegate {};
	
	Dictionary<CameraStateBehaviour.CameraState, CameraStateBehaviour> _states;
	
	CameraStateBehaviour _currentState;
	
	public CameraStateBehaviour StartingState;

	bool _cameraMoving;
	
	/// <summary>
	/// Awake sets this, so the last instance to awaken wins.
	/// </summary>
	private static CameraController _controller;

	public static LayerMask GetLayerMask()
	{
        if(_controller == null)
        {
			// With no controller awake, an empty mask (no layers) is returned.
			return (LayerMask)0;
        }
		
		PhysicsRaycaster raycaster = _controller.gameObject.GetComponent<PhysicsRaycaster>();
	    return raycaster.eventMask;
	}

	public static bool SetLayerMask(LayerMask mask)
	{
        if(_controller == null)
        {
			return false;
        }
		
		PhysicsRaycaster raycaster = _controller.gameObject.GetComponent<PhysicsRaycaster>();
	    raycaster.eventMask = mask;
		return true;

	}

	public static bool SetLayerMask(string[] masks)
	{
        if(_controller == null)
        {
			return false;
        }
		
		PhysicsRaycaster raycaster = _controller.gameObject.GetComponent<PhysicsRaycaster>();
	    raycaster.eventMask = (LayerMask)LayerMask.GetMask(masks);
		
		return true;

	}

	void Awake()
	{
		_controller = this;
		if (this.attachedCamera == null)
		{
			this.attachedCamera = gameObject.GetComponent<Camera>();
		}
	}
	
	void Start () {
		
		_states = new Dictionary<CameraStateBehaviour.CameraState, CameraStateBehaviour>();
		CameraStateBehaviour[] components = GetComponents<CameraStateBehaviour>();
		for(int i = 0; i < components.Length; i++)
		{
			// Dictionary.Add throws if two components share a StateID, so each StateID may appear
			// only once on the object.
			_states.Add(components[i].StateID, components[i]);
		}
		if(StartingState == null)
		{
			Debug.LogError("CameraController: No starting state for camera");
            return;
		}
	 	_currentState = StartingState;	 		
		_currentState.OnEnterState();
	}
	
	void FixedUpdate () {
		_currentState.OnFixedUpdateState();
	}
	
	public void MoveCameraTarget(Vector3 deltaMovementVector)
	{
		// A drag of 0.02 units or less does not start a move, but it is still passed on to the
		// state.
		if (deltaMovementVector.magnitude > 0.02f && !_cameraMoving)
		{
			_cameraMoving = true;
			OnCamerMoveStarted();
		}
		
		_currentState.MoveCameraTarget(deltaMovementVector);
	}
	
	public void ZoomCameraTarget(float deltaMagnitudeDiff, Vector2 zoomCenter)
	{
		// A zoom of any size starts a move.
		if (!_cameraMoving)
		{
			_cameraMoving = true;
			OnCamerMoveStarted();
		}
		
		
		_currentState.ZoomCameraTarget(deltaMagnitudeDiff, zoomCenter);
	}

	public void HandleEndMovment()
	{
		// The end event fires once per gesture, and the state is told the gesture ended either
		// way.
		if (_cameraMoving)
		{
			_cameraMoving = false;
			OnCamerMoveEnded();
		}
		_currentState.HandleEndMovment();
	}
	
	public Ray ScreenPointToRay(Vector3 screenPoint)
	{
		return this.attachedCamera.ScreenPointToRay(screenPoint);
	}
	
	public CameraStateBehaviour GetCurrentState()
	{
		return _currentState;
	}
	
	public  CameraStateBehaviour ChangeState(CameraStateBehaviour.CameraState stateName)
	{
		// Asking for the current state returns it with no exit or enter calls. An unknown state is
		// logged, and the current state is kept.
		if(_currentState.StateID == stateName)  { return _currentState; }
		
		if(_states.ContainsKey(stateName))
		{
			_currentState.OnExitState();
			_currentState = _states[stateName];
			_currentState.OnEnterState();
		}
		else 
		{
			Debug.LogError("CameraController: Can't change camera state to ["+stateName+"].");
		}
		
		return _currentState;
	}

    public T ChangeState<T> (CameraStateBehaviour.CameraState stateName) where T : CameraStateBehaviour
    {
        // The result is null when the resulting state is not a T.
        return ChangeState(stateName) as T;
    }
	
}

}
