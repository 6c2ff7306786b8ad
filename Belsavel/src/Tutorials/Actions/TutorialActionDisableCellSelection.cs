/*
 * Tutorial action that turns off the selection manager and clears any current selection while
 * active, then re-enables selection when ended without restoring the old selection.
 */
using Belsavel.InputHandling;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionDisableCellSelection : TutorialAction
    {
        public TutorialActionDisableCellSelection()
        {
        }

        public override void OnActionStarted()
        {
            Singleton<SelectionManager>.Instance.enabled = false;
            Singleton<SelectionManager>.Instance.Deselect();
        }

        public override void OnActionEnded()
        {
            Singleton<SelectionManager>.Instance.enabled = true;
        }
    }
}
