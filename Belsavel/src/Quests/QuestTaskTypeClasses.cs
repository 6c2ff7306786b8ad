/*
 * Defines the concrete quest tasks, each bound to one shared game event. A task subscribes in
 * AttachToEvents, receives events in HandleReceivedEvent, and advances its progress through the
 * base class. HandleReceivedEvent returns whether the event counted for this task.
 * DetachFromEvents must name the same shared event as AttachToEvents, or the task keeps receiving
 * it. The factory also calls GetTaskType on instances built with null message and quest, so it
 * must not depend on constructor data.
 */
using Belsavel.Events;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Core.GameContext;

using Belsavel.Currency;

namespace Belsavel.Quests
{
    #region QuestTaskEarnCoins
    /// <summary>
    /// Progress is a running coin total rather than an event count; for example, events of 30 and
    /// 20 coins give 50.
    /// </summary>
    internal class EarnCoinsQuestTask : QuestTask
    {
        public EarnCoinsQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            // The listener is registered on the single shared event object, which DetachFromEvents
            // must also use.
            EventManager.AttachListenerToEvent(EarnCoinsEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            // The as cast turns any other event type into null, which is reported as not handled
            // instead of throwing.
            EarnCoinsEvent evt = eventReceived as EarnCoinsEvent;

            if (evt == null)
            {
                return false;
            }
            AddToProgress(evt.CoinsEarned);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(EarnCoinsEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskEarnCoins;
        }

        protected override void SetSendChangeEventMode()
        {
            // The coin, block, harvest, place, start-craft, upgrade and puzzle tasks all use
            // NeverSend, while the install and spend tasks use AlwaysSend.
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
    }
    #endregion
    
    #region ExpandBlockQuestTask
    /// <summary>
    /// Counts block expansions, one per ExpandBlockEvent; nothing in the event is inspected, so any
    /// expansion counts.
    /// </summary>
    internal class ExpandBlockQuestTask : QuestTask
    {
        public ExpandBlockQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(ExpandBlockEvent.GetSharedEvent(), this);
        }
        
        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            ExpandBlockEvent evt = eventReceived as ExpandBlockEvent;
            
            if(evt == null)
            {
                return false;
            }
            AddToProgress(1);
            return true;
        }
        
        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(ExpandBlockEvent.GetSharedEvent(), this);
        }
        
        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskExpandBlock;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
    }
    #endregion

    #region HarvestCraftQuestTask
    /// <summary>
    /// Counts harvested crafts, one per HarvestCraftEvent, with no filtering on what was harvested.
    /// </summary>
    internal class HarvestCraftQuestTask : QuestTask
    {
        public HarvestCraftQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(HarvestCraftEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            HarvestCraftEvent evt = eventReceived as HarvestCraftEvent;

            if (evt == null)
            {
                return false;
            }

            AddToProgress(1);
            return true;
        }
        
        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(HarvestCraftEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskHarvestCraft;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
    }
    #endregion

    #region QuestTaskInstallBinary
    /// <summary>
    /// Tracks installing one specific binary; the message's value holds the binary id that an event
    /// must carry.
    /// </summary>
    internal class InstallBinaryQuestTask : QuestTask
    {
        public InstallBinaryQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(InstallBinaryEvent.GetSharedEvent(), this);
        }
        
        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            InstallBinaryEvent evt = eventReceived as InstallBinaryEvent;
            if (evt == null)
            {
                return false;
            }
            // Events for other binaries return false and leave progress unchanged.
            if (_taskMessage.value != evt.BinaryId)
            {
                return false;
            }
            // The amount added is the configured value, which equals the matched binary id here;
            // for example, a task with value 7 gains 7 when binary 7 is installed.
            AddToProgress(_taskMessage.value);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(InstallBinaryEvent.GetSharedEvent(), this);
        }
        
        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskInstallBinary;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.AlwaysSend;
        }
    }
    #endregion
        
    #region QuestTaskLevelUpBinary
    /// <summary>
    /// Tracks raising one specific binary to a target level: the message's value is the binary id
    /// and its delta is the lowest accepted level.
    /// </summary>
    internal class LevelUpBinaryQuestTask : QuestTask
    {
        public LevelUpBinaryQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(LevelUpBinaryEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            LevelUpBinaryEvent evt = eventReceived as LevelUpBinaryEvent;
            if (evt == null)
            {
                return false;
            }
            // The id check comes before the level check, so a high level on a different binary is
            // still rejected.
            if (_taskMessage.value != evt.BinaryId)
            {
                return false;
            }
            // A level equal to delta is accepted; with delta 3, levels 3 and 4 count and level 2
            // does not.
            if (_taskMessage.delta > evt.BinaryLevel)
            {
                return false;
            }
            // Progress grows by the event's binary id, which at this point equals the configured
            // value.
            AddToProgress(evt.BinaryId);
            return true;
        }
        
        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(LevelUpBinaryEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskLevelUpBinary;
        }

        protected override void SetSendChangeEventMode()
        {
            // SendOnCompletion is used by this task alone in this file.
            _sendCEMode = SendQTChangeEventMode.SendOnCompletion;
        }
        
    }
    #endregion

    #region QuestTaskItemPlace
    /// <summary>
    /// Counts item placements, one per PlaceItemEvent, whatever item was placed.
    /// </summary>
    internal class PlaceItemQuestTask : QuestTask
    {
        public PlaceItemQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        #region IQuestTask implementation

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(PlaceItemEvent.GetSharedEvent(), this);
        }
        
        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            PlaceItemEvent evt = eventReceived as PlaceItemEvent;
            if(evt == null)
            {
                return false;
            }
            AddToProgress(1);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(PlaceItemEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskItemPlace;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
        #endregion
    }
    #endregion

    #region QuestTaskSpendCoins
    /// <summary>
    /// Tracks coins committed to this exact task; each event carries a quest id and task index so
    /// that several spend tasks can share one event without crediting each other.
    /// </summary>
    internal class SpendCoinsQuestTask : QuestTask
    {
        public SpendCoinsQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(SpendCoinsOnQuestEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            SpendCoinsOnQuestEvent evt = eventReceived as SpendCoinsOnQuestEvent;

            if (evt == null)
            {
                return false;
            }

            // Both the quest id and the task index must match, or the coins would be charged and
            // counted against another task.
            if (evt.questId != QuestId || evt.taskIndex != TaskIndex)
            {
                return false;
            }

            // The cash is deducted inside this handler, so only a task that accepts the event
            // takes the coins; for example, coinsSpent 100 removes 100 cash and adds 100 progress.
            CurrencyManager.Instance.SpendCurrency(evt.coinsSpent, CurrencyManager.CurrencyType.CASH);

            AddToProgress(evt.coinsSpent);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(SpendCoinsOnQuestEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskSpendCoins;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.AlwaysSend;
        }
    }
    #endregion

    #region QuestTaskSpendInventoryItems
    /// <summary>
    /// Works like the coin spend task but for stored items, which are taken from board storage when
    /// a matching event arrives.
    /// </summary>
    internal class SpendInventoryItemQuestTask : QuestTask
    {
        public SpendInventoryItemQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}
        
        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(SpendInventoryItemOnQuestEvent.GetSharedEvent(), this);
        }
        
        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            SpendInventoryItemOnQuestEvent evt = eventReceived as SpendInventoryItemOnQuestEvent;
            
            if (evt == null)
            {
                return false;
            }
            
            // Matching on quest id and task index keeps one task's item delivery from being
            // credited to another.
            if (evt.questId != QuestId || evt.taskIndex != TaskIndex)
            {
                return false;
            }
            
            // The item id and quantity come from the event, and progress then rises by that
            // quantity; for example, 5 items give 5 progress.
            BoardStorageManager.Instance.UnstoreItem(evt.itemId, evt.itemQuantity);
            AddToProgress(evt.itemQuantity);
            return true;
        }
        
        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(SpendInventoryItemOnQuestEvent.GetSharedEvent(), this);
        }
        
        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskSpendInventoryItems;
        }
        
        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.AlwaysSend;
        }
    }
    #endregion

    #region StartCraftQuestTask
    /// <summary>
    /// Counts crafts started, one per StartCraftEvent, with no check on which craft began.
    /// </summary>
    internal class StartCraftQuestTask : QuestTask
    {
        public StartCraftQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(Events.StartCraftEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            Events.StartCraftEvent evt = eventReceived as Events.StartCraftEvent;

            if (evt == null)
            {
                return false;
            }
            AddToProgress(1);
            return true;
        }
        
        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(Events.StartCraftEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskStartCraft;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
    }
    #endregion

    #region UpgradeItemQuestTask
    /// <summary>
    /// Counts item upgrades, one per UpgradeItemEvent, with no check on which item or level.
    /// </summary>
    internal class UpgradeItemQuestTask : QuestTask
    {
        public UpgradeItemQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}
        
        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(Events.UpgradeItemEvent.GetSharedEvent(), this);
        }
        
        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            Events.UpgradeItemEvent evt = eventReceived as Events.UpgradeItemEvent;
            
            if (evt == null)
            {
                return false;
            }
            AddToProgress(1);
            return true;
        }
        
        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(Events.UpgradeItemEvent.GetSharedEvent(), this);
        }
        
        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskItemUpgrade;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
    }
    #endregion

    #region QuestTaskCompletePuzzleLevelWithRating
    /// <summary>
    /// No rating or level from the event is examined here; any CompletePuzzleLevelEvent is
    /// accepted.
    /// </summary>
    internal class CompletePuzzleLevelWithRatingQuestTask : QuestTask
    {
        public CompletePuzzleLevelWithRatingQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest){}

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(Events.CompletePuzzleLevelEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            Events.CompletePuzzleLevelEvent evt = eventReceived as Events.CompletePuzzleLevelEvent;
            if (evt == null)
            {
                return false;
            }
            // SetProgress assigns instead of adding, so repeated completions leave progress at 1
            // rather than accumulating.
            SetProgress(1);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(Events.CompletePuzzleLevelEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskCompletePuzzleLevelWithRating;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }

    }
    #endregion
}
