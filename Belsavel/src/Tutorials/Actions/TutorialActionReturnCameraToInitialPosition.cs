/*
 * Tutorial action that calls the camera zoom action's Undo and holds the tutorial until the camera
 * is no longer animating toward a destination. Exit waits on the same check as loading.
 */
using Belsavel.Actions;
using Belsavel.CameraTools;
using Belsavel.Core;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionReturnCameraToInitialPosition : TutorialAction
    {
        private GameActionZoomToPosition _gameAction;

        public TutorialActionReturnCameraToInitialPosition()
        {
        }

        public override void OnActionStarted()
        {
            _gameAction = new GameActionZoomToPosition(UnityEngine.Camera.main.transform.position);
            // Only Undo is called; the action is built from the camera's current position and is
            // never executed.
            _gameAction.Undo();
        }

        public override void OnActionEnded()
        {
        }

        public override bool IsExitConditionMet()
        {
            return IsFinishedLoading();
        }

        public override bool IsFinishedLoading()
        {
            var controller = UnityEngine.Camera.main.GetComponent<CameraController>();
            var animate = controller.GetCurrentState() as CameraStateAnimateTo;

            if (animate == null)
            {
                return true;
            }

            return animate.HasReachedDestination;
        }
    }
}
