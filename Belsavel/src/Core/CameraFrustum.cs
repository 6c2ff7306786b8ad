/*
 * Caches the camera's frustum planes just before each cull, so that other code can test bounds
 * against them.
 */
using UnityEngine;
using Belsavel.Core;


namespace Belsavel.Core
{
[RequireComponent(typeof(UnityEngine.Camera))]
public class CameraFrustum : MonoBehaviour
{
	private   UnityEngine.Camera   _camera;
	private   Plane[]              _frustumPlanes;


	void Awake()
	{
		_camera = this.gameObject.GetRequiredComponent<UnityEngine.Camera>();		
	}


	void OnPreCull()
	{
		_frustumPlanes = GeometryUtility.CalculateFrustumPlanes(_camera);
	}


	public bool IsInsideFrustum(Bounds bounds)
	{
		// The test uses the planes from the most recent cull, not the camera's current pose.
		return GeometryUtility.TestPlanesAABB(_frustumPlanes, bounds);
	}
}

}
