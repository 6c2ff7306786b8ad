using UnityEngine;

/****************************************************************/
namespace Belsavel.InputHandling
{

/// <summary>
/// Drags its object over the ground: the pointer is projected onto a collider in
/// dragAlongLayerMask when one is under it, else onto the horizontal plane at the object's height.
/// The object keeps its height.
/// </summary>
public class DraggableObjectAlongPlane : DraggableObject {
	public LayerMask dragAlongLayerMask;

	protected override bool TargetPosition(Vector2 screenPoint, out Vector3 point) {
		point = transform.position;
		Camera camera = Camera.main;
		if(camera == null) {
			return false;
		}
		Ray ray = camera.ScreenPointToRay(screenPoint);

		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, Mathf.Infinity) && hit.collider != null
		   && (dragAlongLayerMask & (1 << hit.collider.gameObject.layer)) != 0) {
			point = new Vector3(hit.point.x, transform.position.y, hit.point.z);
			return true;
		}

		// The horizontal plane through the object.
		if(Mathf.Approximately(ray.direction.y, 0f)) {
			return false;
		}
		float distance = (transform.position.y - ray.origin.y) / ray.direction.y;
		if(distance < 0f) {
			return false;
		}
		Vector3 onPlane = ray.origin + ray.direction * distance;
		point = new Vector3(onPlane.x, transform.position.y, onPlane.z);
		return true;
	}
}

/****************************************************************/
}
