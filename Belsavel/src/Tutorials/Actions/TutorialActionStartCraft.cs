/*
 * Tutorial action that starts a craft with a message-given craft id on a described board cell, and
 * can fertilize it straight away; ending it does nothing. A missing cell or missing
 * CraftCellBehaviour skips the whole start.
 */
using Belsavel.CellBoard;
using Belsavel.Crafting;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionStartCraft : TutorialAction
    {
        private TutorialActionCellInfo _cellInfo;
        protected int _craftId;
        protected bool _fertilize;

        public TutorialActionStartCraft()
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

            craftBehaviour.StartCraft(_craftId);

            // Fertilize is called only after StartCraft, and only when the message's craftInfo set
            // fertilize.
            if (_fertilize)
            {
                craftBehaviour.Fertilize();
            }
        }

        public override void OnActionEnded()
        {
        }

        public override void LoadFromMessage(TutorialActionMessage message)
        {
            _cellInfo = new TutorialActionCellInfo(message);
            _craftId = message.craftInfo.craftId;
            _fertilize = message.craftInfo.fertilize;
            base.LoadFromMessage(message);
        }
    }
}
