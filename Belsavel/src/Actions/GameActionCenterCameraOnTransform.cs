/*
 * Centers the main camera on a transform's position by switching the CameraController into its
 * center state and handing that state the ID of the state that was active before. Stop returns the
 * camera to plane locomotion, and Undo leaves it as it is.
 */
using UnityEngine;

using Belsavel.CameraTools;
using Belsavel.Core;

namespace Belsavel.Actions
{
    public class GameActionCenterCameraOnTransform : IGameAction
    {
        private Transform _transform;

        public GameActionCenterCameraOnTransform(Transform transform)
        {
            _transform = transform;
        }

        public void Execute()
        {	
            if (_transform == null)
            {
                return;
            }

            var cameraController = Camera.main.GetComponent<CameraController>();
            // Read before ChangeState, because afterwards the current state is the center state
            // itself.
            var cameraState = cameraController.GetCurrentState().GetStateID();

            cameraController.ChangeState(CameraStateBehaviour.CameraState.CenterPosition);
            var centerState = (cameraController.GetCurrentState() as CameraStateCenter);
            centerState.CenterBoardPosition(_transform.position, cameraState);
        }

        public void Stop()
        {
            var cameraController = Camera.main.GetComponent<CameraController>();
            cameraController.ChangeState(CameraStateBehaviour.CameraState.PlaneLocomotion);
        }

		public void Undo()
		{
            //do nothing
		}
    }
}
