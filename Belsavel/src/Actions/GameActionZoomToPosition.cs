using System;
using UnityEngine;

using Belsavel.CameraTools;

namespace Belsavel.Actions
{
    /// <summary>
    /// Glides the main camera to a position. The camera's position before the first zoom is kept as
    /// the initial position, shared by every instance, and Undo glides back to it and frees the
    /// camera again. With no zoom made yet, Undo goes to this action's own position.
    /// </summary>
    public class GameActionZoomToPosition : IGameAction
    {
        /// <summary>
        /// Raised when the camera arrives at the zoomed position.
        /// </summary>
        public static event Action CameraZoomedToPositionFinished = delegate { };

        /// <summary>
        /// Raised when the camera starts back towards the initial position.
        /// </summary>
        public static event Action CameraUndoZoomedToPositionStarted = delegate { };

        private static Vector3? _initialPosition;

        private Vector3 _position;

        public GameActionZoomToPosition(Vector3 position)
        {
            _position = position;
        }

        public void Execute()
        {
            var animateTo = AnimateToState();
            if (animateTo == null)
            {
                return;
            }

            if (!_initialPosition.HasValue)
            {
                _initialPosition = animateTo.transform.position;
            }

            animateTo.AnimateTo(_position, () => CameraZoomedToPositionFinished());
        }

        /// <summary>
        /// Leaves the camera where it is and frees it.
        /// </summary>
        public void Stop()
        {
            var cameraController = Camera.main.GetComponent<CameraController>();
            cameraController.ChangeState(CameraStateBehaviour.CameraState.PlaneLocomotion);
        }

        public void Undo()
        {
            var animateTo = AnimateToState();
            if (animateTo == null)
            {
                return;
            }

            Vector3 destination = _initialPosition.HasValue ? _initialPosition.Value : _position;
            _initialPosition = null;

            CameraUndoZoomedToPositionStarted();

            var cameraController = animateTo.GetComponent<CameraController>();
            animateTo.AnimateTo(destination, () => cameraController.ChangeState(CameraStateBehaviour.CameraState.PlaneLocomotion));
        }

        /// <summary>
        /// Switches the main camera to its animate-to state; null (with a warning) when the camera has
        /// no such state.
        /// </summary>
        private static CameraStateAnimateTo AnimateToState()
        {
            var cameraController = Camera.main.GetComponent<CameraController>();
            var animateTo = cameraController.ChangeState<CameraStateAnimateTo>(CameraStateBehaviour.CameraState.AnimateTo);
            if (animateTo == null)
            {
                Debug.LogWarning("GameActionZoomToPosition: the camera has no animate-to state.");
            }
            return animateTo;
        }
    }
}
