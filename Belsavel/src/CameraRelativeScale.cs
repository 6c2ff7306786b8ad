/*
 * Rescales the object each time a camera is about to render it, in proportion to its depth in
 * front of that camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraRelativeScale : MonoBehaviour 
{
	public bool hasZoomLimit;
	public float zoomLimit;
	public float objectScale;
	
	void OnWillRenderObject()
	{
		Plane camPlane = new Plane(Camera.current.transform.forward, Camera.current.transform.position);
		float diff = camPlane.GetDistanceToPoint(this.transform.position);
		// For example, objectScale 0.1, depth 50 and zoomLimit 30 with the limit on give a scale
		// of 3.
		float newscale = objectScale * ((hasZoomLimit) ? Mathf.Min(zoomLimit, diff) : diff);
		this.transform.localScale = new Vector3(newscale, newscale, newscale);
	}
}
