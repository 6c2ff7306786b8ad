/*
 * Tutorial action that holds the tutorial until the player selects one described board cell. On
 * start it clears the selection and whitelists the cell's GameObject with the selection manager.
 * On end it clears the selection again and removes the whitelist entry when the start call
 * returned true.
 */
using Belsavel.CellBoard;
using Belsavel.InputHandling;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionWaitOnCellSelected : TutorialAction
    {
        private TutorialActionCellInfo _cellInfo;
        /// <summary>
        /// Holds WhiteListGameObject's result, so OnActionEnded removes the entry only when that
        /// call returned true.
        /// </summary>
        private bool _objectWasWhitelisted;

        public TutorialActionWaitOnCellSelected()
        {
        }   

        public override void OnActionStarted()
        {
            Cell cell = _cellInfo.GetCell();

            if (cell == null)
            {
                return;
            }

            Singleton<SelectionManager>.Instance.Deselect();
            _objectWasWhitelisted = Singleton<SelectionManager>.Instance.WhiteListGameObject(cell.gameObject);
        }

        public override void OnActionEnded()
        {
            Cell cell = _cellInfo.GetCell();

            if (cell == null)
            {
                return;
            }

            if (_objectWasWhitelisted)
            {
                Singleton<SelectionManager>.Instance.RemoveGameObjectFromWhiteList(cell.gameObject);
            }

            Singleton<SelectionManager>.Instance.Deselect();
        }

        public override bool IsExitConditionMet()
        {
            Cell cell = _cellInfo.GetCell();

            // A cell that can't be found counts as met, so the tutorial is never held on a missing
            // cell.
            if (cell == null)
            {
                return true;
            }

            return Singleton<SelectionManager>.Instance.IsSelected(cell.gameObject);
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _cellInfo = new TutorialActionCellInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
