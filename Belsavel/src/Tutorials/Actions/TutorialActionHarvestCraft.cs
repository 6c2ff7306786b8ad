/*
 * Tutorial action that harvests the craft on a described board cell when started; ending it does
 * nothing. If the cell can't be found, or has no CraftCellBehaviour, the start does nothing and
 * the tutorial carries on without harvesting.
 */
using Belsavel.CellBoard;
using Belsavel.Crafting;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionHarvestCraft : TutorialAction
    {
        private TutorialActionCellInfo _cellInfo;

        public TutorialActionHarvestCraft()
        {
        }   

        public override void OnActionStarted()
        {
            Cell cell = _cellInfo.GetCell();

            if (cell == null)
            {
                return;
            }

            var craftBehaviour = cell.GetComponent<CraftCellBehaviour>();

            if (craftBehaviour == null)
            {
                return;
            }
            
            craftBehaviour.HarvestCraft();
        }

        public override void OnActionEnded()
        {
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _cellInfo = new TutorialActionCellInfo(message);
            base.LoadFromMessage(message);
        }
    }
}
