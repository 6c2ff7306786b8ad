/*
 * Turns a press held for HoldDelay seconds without dragging into a hold. OnPointerDown starts a
 * delay coroutine, and when the delay finishes the listener receives OnUIObjectHoldBegin. Dragging
 * or releasing stops the coroutine and sends OnUIObjectHoldEnd only if the hold had begun. A short
 * tap therefore produces neither event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.UI
{
    public class HoldUIObject : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public interface IHoldUIObjectListener
        {
            void OnUIObjectHoldBegin();

            void OnUIObjectHoldEnd();
        }

        public IHoldUIObjectListener Listener { private get; set; }

        public float HoldDelay { private get; set; }
        
        private bool _isHolding;

        public void OnPointerDown(PointerEventData eventData)
        {
            _isHolding = false;

            StartCoroutine(StartHoldAfterDelay());
        }
        
        public void OnDrag(PointerEventData eventData)
        {
            CancelHold();
        }
        
        public void OnPointerUp(PointerEventData eventData)
        {
            CancelHold();
        }

        private void StartHold()
        {
            _isHolding = true;

            if (Listener != null)
            {
                Listener.OnUIObjectHoldBegin();
            }
        }
        
        private void CancelHold()
        {
            // This stops every coroutine on the component, which here can only be the pending hold
            // delay.
            StopAllCoroutines();

            if (_isHolding)
            {
                _isHolding = false;

                if (Listener != null)
                {
                    Listener.OnUIObjectHoldEnd();
                }
            }
        }

        private IEnumerator StartHoldAfterDelay()
        {
            yield return new WaitForSeconds(HoldDelay);
            
            StartHold();
        }
    }
}
