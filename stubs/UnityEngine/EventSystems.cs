// Stand-in for the Unity engine's API (UnityEngine.EventSystems: UIBehaviour, EventSystem, PointerEventData,
// RaycastResult, PhysicsRaycaster and the pointer handler interfaces), written from the game's callers. No input
// module runs: the host calls the handlers; raycasts hit colliders through the cameras' PhysicsRaycasters.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;

		/// <summary>The scene's event system, made on first use when there is none.</summary>
		public static EventSystem current
		{
			get {
				if (s_Current == null) s_Current = Object.FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
				return s_Current;
			}
			set { s_Current = value; }
		}

		/// <summary>What lies under the pointer: through each active PhysicsRaycaster's camera, the colliders on its event mask, nearest first (views are not hit).</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (PhysicsRaycaster raycaster in Object.FindObjectsOfType<PhysicsRaycaster>()) {
				Camera camera = raycaster.GetComponent<Camera>();
				if (camera == null || !raycaster.isActiveAndEnabled) continue;
				Ray ray = camera.ScreenPointToRay(eventData.position);
				foreach (RaycastHit hit in Physics.RaycastAll(ray, float.PositiveInfinity, raycaster.eventMask & camera.cullingMask)) {
					raycastResults.Add(new RaycastResult { gameObject = hit.collider.gameObject, distance = hit.distance });
				}
			}
			raycastResults.Sort((a, b) => a.distance.CompareTo(b.distance));
		}
	}

	public abstract class AbstractEventData
	{
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public GameObject selectedObject { get; set; }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public GameObject pointerPress { get; set; }
		public int clickCount { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public float distance;
	}

	public abstract class BaseRaycaster : UIBehaviour { }

	public class PhysicsRaycaster : BaseRaycaster
	{
		[SerializeField] LayerMask m_EventMask = -1;
		public LayerMask eventMask { get { return m_EventMask; } set { m_EventMask = value; } }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
}
