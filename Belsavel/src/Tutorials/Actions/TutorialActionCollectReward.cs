/*
 * Tutorial action that, when started, has the interactive reward manager collect every pending
 * interactive reward; ending it does nothing.
 */
using Belsavel.CellBoard;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionCollectReward : TutorialAction
    {
        public TutorialActionCollectReward()
        {
        }
        
        public override void OnActionStarted()
        {
            Singleton<InteractiveRewardManager>.Instance.CollectAllInteractiveRewards();
        }

        public override void OnActionEnded()
        {
        }
    }
}
