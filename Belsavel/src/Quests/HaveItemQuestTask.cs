using System.Collections.Generic;
using Belsavel.Events;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.CellBoard;
namespace Belsavel.Quests
{
    /// <summary>
    /// Quest task for all categories when player can have instead of gain.
    /// The requirementKey can be a mix of item/category/type. 
    /// So this criteria is not very restricting by nature.
    /// </summary>
    internal class HaveItemQuestTask : QuestTask
    {
        public HaveItemQuestTask(QuestTaskMessage message, IQuest quest) :
            base(message, quest)
        {

        }

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(GainItemEvent.GetSharedEvent(), this);
            // This event is fired when an unstored item is removed.
            EventManager.AttachListenerToEvent(UpdateHaveItemEvent.GetSharedEvent(), this);
            // Quest has a condition where we need to listen to an item upgrade
            EventManager.AttachListenerToEvent(UpgradeItemEvent.GetSharedEvent(), this);
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(GainItemEvent.GetSharedEvent(), this);
            EventManager.DetachListenerForEvent(UpdateHaveItemEvent.GetSharedEvent(), this);
            // Quest has a condition where we need to listen to an item upgrade
            EventManager.DetachListenerForEvent(UpgradeItemEvent.GetSharedEvent(), this);
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
        }

        /// <summary>
        /// Only board or storage updates can change the count, so other context keys are ignored
        /// and do not trigger a recount.
        /// </summary>
        void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            // Avoid infinite loop because UpdateProgress really should define
            // a generator key.
            if (updatedKeys.ContainsKey("Board") || updatedKeys.ContainsKey("UserItems"))
            {
                if (UpdateProgress())
                {
                    // Context updates arrive outside the event path, so the progress notification
                    // has to be raised here by hand.
                    OnTaskProgressed();
                }
            }
        }
		
        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            return UpdateProgress();
        }

        /// <summary>
        /// Progress is the full recount of owned items, not an increment, so events only trigger a
        /// recount and repeated events cannot double count.
        /// </summary>
        public override bool UpdateProgress()
        {
            int oldProgress = (int)GetProgress();
            int newProgress = CountRelevantItems();

            // Returning false when the count is unchanged lets callers skip progress notifications
            // on events that did not change ownership.
            if (newProgress != oldProgress)
            {
                SetProgress (newProgress);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Counts relevant items both on and off the board. The key can be either an
        /// item Id, a category, or even just an item type.
        /// The current implementation basically makes a comparison against the item
        /// id of each item on/off board and checks to see if any criteria attached
        /// to this task matches that item id.
        /// 
        /// It is inefficient but will do.
        /// </summary>
        private int CountRelevantItems()
        {
            Dictionary<int, int> onAndOffBoardItems = CellBoardUtils.GetOnAndOffBoardItemCounts();
            // One event object is reused as a probe so the existing criteria matching can be
            // applied to plain item ids.
            GainItemEvent matchable = new GainItemEvent();
            int runningCount = 0;

            foreach(int itemId in onAndOffBoardItems.Keys)
            {
                matchable.ItemId = itemId;
                foreach (var criteria in _criteria)
                {
                    if (criteria.Matches(matchable))
                    {
                        runningCount += onAndOffBoardItems[itemId];
                        // Stop after the first matching criterion so an item that fits several
                        // criteria is counted once, not once per criterion.
                        break;
                    }
                }
            }
            return runningCount;
        }

        public override QuestTaskType GetTaskType ()
        {
            return QuestTaskType.QuestTaskItemHave;
        }

        protected override void SetSendChangeEventMode()
        {
            // Progress changes are only reported to the server when the task completes.
            _sendCEMode = SendQTChangeEventMode.SendOnCompletion;
        }
    }
}
