using UnityEngine;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.InputHandling;
using System.Collections.Generic;
using System.Collections;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Shows a tutorial arrow from Start until the first touch or the timeout, whichever comes
    /// first.
    /// </summary>
    public class BouncingArrowBehaviour : MonoBehaviour
    {
        public float AutomaticDismissDuration { get; set; }
        public bool DismissOnAnyTouch { get; set; }
        public Direction Direction { get; set; }
        public Vector3 Offset { get; set; }

        private BouncingArrowViewController _controller;

        void Awake()
        {
            // Defaults set in Awake, before Start, so a spawner can override them in between and
            // the overrides take effect.
            AutomaticDismissDuration = 0f;
            DismissOnAnyTouch = true;
        }

        void Start()
        {
            _controller = new BouncingArrowViewController(transform, Direction, Offset);
            BouncingArrowViewController.Present(_controller);

            // A duration of zero or less disables the timed dismissal; the arrow then stays until
            // touched, or forever if touch dismissal is off.
            if (AutomaticDismissDuration > 0)
            {
                StartCoroutine (DismissWhenExpired ());
            }
        }

        //
        // Note that TappableObject is a native script and does not have access
        // to the individual UI elements and controls that are "peekers" on top of it.
        // Due to the limitation of the way peekers get shown, we can't use the
        // "OnTouchDown" function in TappableObject in order to detect when the users
        // taps an object.
        //
        void Update()
        {
            if (DismissOnAnyTouch && TouchInput.IsTouchDown)
            {
                // Destroys only this component, not the GameObject; OnDestroy then dismisses the
                // presented arrow.
                Destroy (this);
            }
        }

        void OnDestroy()
        {
            // Clearing the controller makes dismissal happen once even if both the timer and a
            // touch fire.
            if (_controller != null)
            {
                _controller.Dismiss ();
                _controller = null;
            }
        }

        private IEnumerator DismissWhenExpired()
        {
            yield return new WaitForSeconds(AutomaticDismissDuration);
            Destroy (this);
        }
    }
}
