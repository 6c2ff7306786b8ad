/*
 * Receives drag callbacks for a UI object (begin, drag and end) plus pointer up, each with Unity's
 * PointerEventData.
 */
using UnityEngine.EventSystems;

namespace Belsavel.Game
{
    public interface IDragUIObjectListener
    {
        void OnUIObjectBeginDrag(PointerEventData eventData);
        void OnUIObjectDrag(PointerEventData eventData);
        void OnUIObjectEndDrag(PointerEventData eventData);
        void OnPointerUp(PointerEventData eventData);
    }
}
