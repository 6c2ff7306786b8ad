/*
 * Tutorial action that centres the main camera on a board cell and holds the tutorial until the
 * camera stops animating there. LoadFromMessage must run first, since it builds the cell lookup
 * used at start. The exit condition reuses the loading check.
 */
using Belsavel.Actions;
using Belsavel.CameraTools;
using Belsavel.Core;
using Belsavel.CellBoard;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionCenterCameraOnItem : TutorialAction
    {
        private GameActionCenterCameraOnTransform _centerAction;
        private TutorialActionCellInfo _cellInfo;

        public TutorialActionCenterCameraOnItem()
        {
        }

        public override void OnActionStarted()
        {
            Cell cell = _cellInfo.GetCell();

            // With no cell, the camera is not moved, and IsFinishedLoading reports done unless the
            // camera is already animating toward some other target.
            if (cell == null)
            {
                return;
            }
           
            _centerAction = new GameActionCenterCameraOnTransform(cell.transform);
            _centerAction.Execute();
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

            // Any camera state other than CameraStateAnimateTo counts as arrived.
            if (animate == null)
            {
                return true;
            }

            return animate.HasReachedDestination;
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _cellInfo = new TutorialActionCellInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
