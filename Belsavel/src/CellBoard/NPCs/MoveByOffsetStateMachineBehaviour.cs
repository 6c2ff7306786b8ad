/*
 * Moves the animated object by a fixed offset over LerpTime seconds while this animator state is
 * active. OnStateEnter records where the object is and how it is turned, sets the destination and
 * resets progress. Each OnStateUpdate adds frame time, clamps it to LerpTime, places the object by
 * linear interpolation and can turn it toward the travel direction. When elapsed time reaches
 * LerpTime, HandleLerpComplete can fire a trigger and restore the entry rotation. It then sets
 * _reachedDestination so later updates do nothing until the state is entered again.
 */
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    public class MoveByOffsetStateMachineBehaviour : StateMachineBehaviour
    {
        public Vector3 offset;
        [SerializeField] private float _lerpTime = 1.0f;
        /// <summary>
        /// A zero assigned through this setter becomes 1; a value typed into the serialized field
        /// in the inspector does not pass through here.
        /// </summary>
        public float LerpTime {
            get {
                return _lerpTime;
            }
            set {
                if (value.Equals(0.0f)) {
                    value = 1.0f;
                }
                
                _lerpTime = value;
            }
        }
        /// <summary>
        /// Fraction of the move done, e.g. 0.25 s elapsed with LerpTime 1 gives 0.25; a zero
        /// LerpTime reports 1 so the object goes straight to the end.
        /// </summary>
        public float LerpPercent {
            get {
                if (LerpTime == 0.0f) {
                    return 1.0f;
                }
                
                return _currentLerpTime / LerpTime;
            }
        }
        
        public float distanceError = 0.01f;
        public bool lookAtDestination = true;
        public bool rotateToFaceOriginalRotationOnFinish = false;
        public string triggerName;

        private Vector3 _startPosition;
        private Vector3 _endPosition;
        private float _currentLerpTime;
        private Quaternion _startRotation;
        private bool _reachedDestination;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _startPosition = animator.transform.position;
            _endPosition = _startPosition + offset;
            _startRotation = animator.transform.rotation;
            _currentLerpTime = 0.0f;
            _reachedDestination = false;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_reachedDestination) {
                return;
            }

            _currentLerpTime += Time.deltaTime;
            // Clamping keeps LerpPercent at most 1, so the last frame lands exactly on
            // _endPosition instead of overshooting it.
            _currentLerpTime = Mathf.Min(_currentLerpTime, LerpTime);

            UpdatePosition(animator);
            UpdateRotation(animator);

            if (_currentLerpTime >= LerpTime) {
                HandleLerpComplete(animator);
            }
        }

        private void UpdatePosition(Animator animator)
        {
            animator.transform.position = Vector3.Lerp(_startPosition, _endPosition, LerpPercent);
        }

        private void UpdateRotation(Animator animator)
        {
            if (lookAtDestination) {
                Vector3 lookVector = _endPosition - _startPosition;
                
                // A zero offset has no direction for LookRotation, so the rotation is left
                // unchanged in that case.
                if (!lookVector.Equals(Vector3.zero)) {
                    animator.transform.rotation = Quaternion.LookRotation(lookVector);
                }
            }
        }

        public void HandleLerpComplete(Animator animator)
        {
            if (!string.IsNullOrEmpty(triggerName)) {
                animator.SetTrigger(triggerName);
            }

            if (rotateToFaceOriginalRotationOnFinish) {
                animator.transform.rotation = _startRotation;
            }

            // Set last so that OnStateUpdate stops moving the object and does not fire the trigger
            // again; OnStateEnter clears it.
            _reachedDestination = true;
        }
    }
}
