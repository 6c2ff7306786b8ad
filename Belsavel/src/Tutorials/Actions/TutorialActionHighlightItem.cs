/*
 * Tutorial action that highlights a board cell's pivot while active, using direction and position
 * settings from the message. When ended, it removes the highlight by undoing the same action
 * object.
 */
using Belsavel.Actions;
using Belsavel.CellBoard;
using Belsavel.InputHandling;
using UnityEngine;
using Camera = UnityEngine.Camera;
using Random = System.Random;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionHighlightItem : TutorialAction
    {
        private GameActionHighlightTransform _highlightTransformAction;

        private TutorialActionCellInfo _cellInfo;
        private TutorialActionPositionInfo _positionInfo;

        public TutorialActionHighlightItem()
        {
        }

        public override void OnActionStarted()
        {
            Cell cell = _cellInfo.GetCell();

            if (cell == null)
            {
                return;
            }

            // The false and 0 arguments are fixed here; only the direction and position come from
            // the message.
            _highlightTransformAction = new GameActionHighlightTransform(cell.pivot, false, 0, _positionInfo.Direction, _positionInfo.Position);
            _highlightTransformAction.Execute();
        }

        public override void OnActionEnded()
        {
            // Null when the cell was not found at start, so there is nothing to undo.
            if (_highlightTransformAction == null)
            {
                return;
            }

            _highlightTransformAction.Undo();
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _cellInfo = new TutorialActionCellInfo(message);
            _positionInfo = new TutorialActionPositionInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
