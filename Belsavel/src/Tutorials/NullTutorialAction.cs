/*
 * Do-nothing tutorial action. It never reverts, has no delay, ignores its message, and reports
 * both loading and exit as already complete, so it never holds up a step or queue.
 */
namespace Belsavel.Tutorials
{
    public class NullTutorialAction : ITutorialAction
    {
        public bool RevertsOnEnded { get { return false; } }
        public int DelayMs { get { return 0; } }

        public void OnActionStarted()
        {
        }

        public void OnActionEnded()
        {
        }

        public bool IsExitConditionMet()
        {
            return true;
        }

        public bool IsFinishedLoading()
        {
            return true;
        }

        public void LoadFromMessage(TutorialActionMessage message)
        {
        }
    }
}
