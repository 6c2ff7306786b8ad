/*
 * Tutorial action that zooms the camera to a described board cell, using the distance and position
 * from the message. It waits for the camera animation to finish before the tutorial moves on, and
 * undoes the zoom when ended.
 */
using Belsavel.Actions;
using Belsavel.CameraTools;
using Belsavel.CellBoard;
using Belsavel.Core;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionZoomToItem : TutorialAction
    {
        private GameActionZoomToTransform _zoomToTransformAction;

        private TutorialActionCellInfo _cellInfo;
        private TutorialActionPositionInfo _positionInfo;

        public TutorialActionZoomToItem()
        {
        }   

        public override void OnActionStarted()
        {
            Cell cell = _cellInfo.GetCell();

            if (cell == null)
            {
                return;
            }

            // The zoom action is kept so that OnActionEnded can undo the same instance.
            _zoomToTransformAction = new GameActionZoomToTransform(cell.transform, _positionInfo.Distance, _positionInfo.Position);
            _zoomToTransformAction.Execute();
        }

        public override void OnActionEnded()
        {
            // Stays null when the cell was missing at start; in that case there is no zoom to
            // undo.
            if (_zoomToTransformAction == null)
            {
                return;
            }

            _zoomToTransformAction.Undo();
        }

        public override bool IsExitConditionMet()
        {
            return IsFinishedLoading();
        }

        public override bool IsFinishedLoading()
        {
            var controller = UnityEngine.Camera.main.GetComponent<CameraController>();
            var animate = controller.GetCurrentState() as CameraStateAnimateTo;

            // No animate-to state means the camera is not moving toward a target, so loading
            // counts as finished.
            if (animate == null)
            {
                return true;
            }

            return animate.HasReachedDestination;
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _cellInfo = new TutorialActionCellInfo(message);
            _positionInfo = new TutorialActionPositionInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
