/*
 * QuestTaskType gives quest task kinds fixed integer codes that compare by value, and QuestTask is
 * the abstract base that tracks one task of a quest. The constructor turns the task's criteria
 * into requirement matchers, loads the quest's shared progress record from QuestProgressDictionary
 * and asks the subclass for its change-event mode. Start subscribes to events. Each event is
 * checked against the quest's expiry and the matchers before the subclass handles it. A handled
 * event reports progress to QuestManager and, once the target is reached, stops the task and lets
 * the quest try to complete. Skip reaches the same completion path after spending favor points and
 * topping up a reward item.
 */
using System;
using System.Collections.Generic;
using Belsavel.Events;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Core.GameContext;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;

namespace Belsavel.Quests
{
    /// <summary>
    /// Enum-like class: equality and hashing use only the integer code, so two separately built
    /// instances with the same code are equal.
    /// </summary>
    public class QuestTaskType
    {
        public static readonly QuestTaskType QuestTaskNone = new QuestTaskType(0);

        public static readonly QuestTaskType QuestTaskItemGain = new QuestTaskType(10);
        public static readonly QuestTaskType QuestTaskItemHave = new QuestTaskType(11);

        public static readonly QuestTaskType QuestTaskItemPlace = new QuestTaskType(12);
        public static readonly QuestTaskType QuestTaskItemUpgrade = new QuestTaskType(13);
        public static readonly QuestTaskType QuestTaskExpandBlock = new QuestTaskType(81);

        public static readonly QuestTaskType QuestTaskSpendCoins = new QuestTaskType(100);
        public static readonly QuestTaskType QuestTaskSpendInventoryItems = new QuestTaskType(102);

        public static readonly QuestTaskType QuestTaskInstallBinary = new QuestTaskType(150);
        public static readonly QuestTaskType QuestTaskLevelUpBinary = new QuestTaskType(151);
        public static readonly QuestTaskType QuestTaskLoginBinary = new QuestTaskType(152);

        public static readonly QuestTaskType QuestTaskReachIslandBinary = new QuestTaskType(153);
        public static readonly QuestTaskType QuestTaskEarnCoins = new QuestTaskType(571);

        public static readonly QuestTaskType QuestTaskStartCraft = new QuestTaskType(240);
        public static readonly QuestTaskType QuestTaskHarvestCraft = new QuestTaskType(241);


        public static readonly QuestTaskType QuestTaskCompletePuzzleLevelWithRating = new QuestTaskType(224);

		/// <summary>
		/// Returns whether the two QuestTaskType are equal.
		/// </summary>
		/// <returns><c>true</c>, if both objects are the same enum value, <c>false</c> otherwise.</returns>
		/// <param name="rhs">Right hand side object.</param>
		public override bool Equals(System.Object rhs) 
		{
			if (System.Object.ReferenceEquals(this, rhs))
			{
				return true;
			}
			else if (rhs == null)
			{
				return false;
			}
			else 
			{
				// Compares codes rather than references, so a value built later with the same
				// number matches a static instance.
				return (this._internalValue == ((QuestTaskType)rhs)._internalValue);
			}
		}
		
		/// <summary>
		/// Returns the hash code of this object.
		/// </summary>
		/// <returns>The hash code of this object.</returns>
		public override int GetHashCode()
		{
			// Returning the code keeps hashing consistent with Equals, so these values work as
			// dictionary keys.
			return this._internalValue;
		}
		
		/// <summary>
		/// Gets the integer value of this enum.
		/// </summary>
		/// <returns>The indentifier value inside this enum.</returns>
		public int GetIntValue()
		{
			return _internalValue;
		}

		/// <summary>
		/// Compares equality of the two enums.
		/// </summary>
		/// <param name="lhs">Left hand side operand.</param>
		/// <param name="rhs">Right hand side operand.</param>
		public static bool operator == (QuestTaskType lhs, QuestTaskType rhs)
		{
			return lhs.Equals(rhs);
		}
		
		/// <summary>
		/// Compares inequality of the two enums.
		/// </summary>
		/// <param name="lhs">Left hand side operand.</param>
		/// <param name="rhs">Right hand side operand.</param>
		public static bool operator != (QuestTaskType lhs, QuestTaskType rhs)
		{
			// Built on == so the two operators cannot disagree.
			return (lhs == rhs) == false;
		}

        protected int _internalValue;
        public QuestTaskType(int value)
        {
            _internalValue = value;
        }
    }

    public abstract class QuestTask : IEventListener, IQuestTask
    {
        /// <summary>
        /// The quest that owns this task; its Id selects the shared progress record and its expiry
        /// blocks events and skips.
        /// </summary>
        protected IQuest _quest;
        protected QuestTaskMessage _taskMessage;
        /// <summary>
        /// One record per quest, shared by all its tasks, holding progress values, custom targets
        /// and skipped task indexes keyed by task index; it stays null if there is no quest.
        /// </summary>
        protected QuestProgressMessage _progressMessage;
        protected SendQTChangeEventMode _sendCEMode;
        /// <summary>
        /// Stays null when the message has no criteria; MatchesCriteria then accepts every event.
        /// </summary>
        protected List<IRequirementMatcher> _criteria;
        /// <summary>
        /// Guards Start and Stop so event subscription is attached and detached at most once each.
        /// </summary>
        private bool _started;

        public abstract void AttachToEvents();

        protected abstract void SetSendChangeEventMode();

        protected abstract bool HandleReceivedEvent(IEvent eventReceived);

        public abstract void DetachFromEvents();

        public abstract QuestTaskType GetTaskType();

        /// <summary>
        /// The order matters: criteria come first, then progress is synced so later calls can read
        /// _progressMessage, and the abstract SetSendChangeEventMode runs last; as a virtual call
        /// from a base constructor it executes before the subclass constructor body.
        /// </summary>
        public QuestTask(QuestTaskMessage message, IQuest quest)
        {
            _taskMessage = message;
            _quest = quest;

            if(_taskMessage != null && _taskMessage.criteria != null && _taskMessage.criteria.Length > 0)
            {
                SetupCriteria();
            }

            SyncProgress();
            SetSendChangeEventMode();
        }

		/// <summary>
		/// Returns quest ID, which this task belongs to.
		/// </summary>
		public int QuestId 
        { 
            get 
            { 
                return _taskMessage.questId; 
            } 
        }

		/// <summary>
		/// Returns index of this task.
		/// </summary>
        public int TaskIndex 
        { 
            get 
            { 
                return _taskMessage.taskIndex; 
            } 
        }

        public int SkipCost
        {
            get
            {
                // A skip is free when no base cost is set or the task is already complete.
                if ((_taskMessage.skipCost <= 0) || (IsComplete()))
                {
                    return 0;
                }
                // Progress and target are cut to integers before the cost is worked out.
                int curProgress = (int)GetProgress();
                int target = (int)GetTarget();
                int baseSkipCost = _taskMessage.skipCost;
                var newCost = 0.0d;
                // With a positive delta, the cost scales with the remaining amount in units of
                // delta and is capped at the base cost. For example, base 10, target 20, progress
                // 5 and delta 4 gives 10*15/4=37.5, capped to 10.
                if (_taskMessage.delta > 0)
                {
                    newCost = baseSkipCost * ((double)(target - curProgress)/ _taskMessage.delta);
                    if (newCost > baseSkipCost)
                    {
                        newCost = baseSkipCost;
                    }
                }
                else
                {
                    // Without delta, the cost is the base times the remaining fraction of the
                    // target. For example, base 10, target 20 and progress 5 give 7.5, which the
                    // ceiling below rounds up to 8.
                    newCost = baseSkipCost * ((double)(target - curProgress) / target);
                }

                return (int)System.Math.Ceiling( newCost );
            }
        }

        public bool IsSkipped
        {
            get
            {
                // A task counts as skipped when its index is in the quest's skipped list.
                return (this._progressMessage.skippedTaskIds != null) && (this._progressMessage.skippedTaskIds.Contains(this.TaskIndex));
            }
        }

		/// <summary>
		/// Returns raw data coming from the game context for this task.
		/// </summary>
        public QuestTaskMessage GetData()
        {
            return _taskMessage;
        }

		/// <summary>
		/// Copies progress values from the game context collection to this task.
		/// </summary>
        public void SyncProgress()
        {
            if(_quest != null)
            {
                _progressMessage = QuestProgressDictionary.Instance.GetProgressForQuest(_quest.Id);
            }
        }

        public void Start()
        {
            // Complete tasks never subscribe, and a second Start call does not subscribe again.
            if(!_started && !IsComplete())
            {
                _started = true;
                AttachToEvents();
            }
        }

        public void Stop()
        {
            if(_started)
            {
                DetachFromEvents();
                _started = false;
            }
        }

        public virtual bool IsComplete()
        {
            if (this._progressMessage == null)
            {
                return false;
            }
            // Reaching the target or being skipped both count as complete; a task without progress
            // data is never complete.
            return (this.GetProgress() >= this.GetTarget()) || this.IsSkipped;
        }

		/// <summary>
		/// Gets our internal progress for this task.
		/// </summary>
		/// <returns>The progress.</returns>
        public double GetProgress()
        {
            if(_progressMessage == null)
            {
                return 0;
            }
            if (this.IsSkipped)
            {
                // A skipped task reports its target as progress, so it reads as full.
                return this.GetTarget();
            }
            return _progressMessage.GetProgressForTaskIndex(_taskMessage.taskIndex);
        }

		/// <summary>
		/// Sets the progress of this task.
		/// </summary>
		/// <param name="newValue">New value.</param>
        public void SetProgress(double newValue)
        {
            if(_progressMessage != null)
            {
                _progressMessage.SetProgressForTaskIndex(_taskMessage.taskIndex, newValue);
            }
        }

		/// <summary>
		/// Adds delta to our progress.
		/// </summary>
		/// <param name="delta">Delta value to be added.</param>
        public void AddToProgress(double delta)
        {
            if (_progressMessage != null)
            {
                // Builds on GetProgress, so a skipped task adds onto its target rather than onto
                // the stored value.
                _progressMessage.SetProgressForTaskIndex(_taskMessage.taskIndex, GetProgress() + delta);
            }
        }

		/// <summary>
		/// Gets the specified target value for this task. The target value can get modified in the game context.
		/// </summary>
		/// <returns>The target value.</returns>
        public double GetTarget()
        {
            if(_progressMessage != null)
            {
                double overTarget = _progressMessage.GetCustomTargetForTaskIndex(_taskMessage.taskIndex);
                // Only a positive custom target from the progress record overrides the configured
                // value. A custom target of 0 falls back to _taskMessage.value.
                if(overTarget > 0)
                {
                    return overTarget;
                }
            }
            return _taskMessage.value;
        }

        /// <summary>
        /// Each set field of a criterion adds its own matcher (item, category with subcategory,
        /// name, minimum rating), so one criterion can add up to four. A criterion with no fields
        /// set adds nothing.
        /// </summary>
        private void SetupCriteria()
        {
            _criteria = new List<IRequirementMatcher>();
            foreach(QuestCriterionMessage criterion in _taskMessage.criteria)
            {
                if(criterion.itemId > 0)
                {
                    ItemMatcher matcher = new ItemMatcher();
                    matcher.SetValueToCompare(criterion.itemId);
                    _criteria.Add(matcher);
                }

                if(criterion.category > 0)
                {
                    CategoryMatcher cmatcher = new CategoryMatcher();
                    cmatcher.SetValueToCompare(criterion.category, criterion.subcategory);
                    _criteria.Add(cmatcher);
                }
                if(!string.IsNullOrEmpty(criterion.name))
                {
                    KeyValueMatcher matcher = new KeyValueMatcher();
                    matcher.SetValueToCompare("QuestCriterionMessage.name", criterion.name);
                    _criteria.Add(matcher);
                }
                if(criterion.rating > 0)
                {
                    MinRatingMatcher matcher = new MinRatingMatcher();
                    matcher.SetValueToCompare("QuestCriterionMessage.rating", criterion.rating);
                    _criteria.Add(matcher);
                }
            }
        }

        public bool Skip()
        {
            // cannot skip tasks on expired quest
            if (this._quest.IsExpired)
            {
                return false;
            }

            // Currency is spent first; if spending fails, nothing else changes and false is
            // returned. SkipCost is read again in the next line, still before the skip is
            // recorded, when it still returns the nonzero cost.
            if (CurrencyManager.Instance.SpendCurrency(this.SkipCost, CurrencyManager.CurrencyType.FAVORPOINTS))
            {
                SkipQuestTaskChangeEventMessage me = new SkipQuestTaskChangeEventMessage(this._taskMessage.questId, this.TaskIndex, this.SkipCost);
                ChangeEventController.Instance.AddChangeEvent(me);

                if (_taskMessage.skipRewardItemId > 0 && _taskMessage.skipRewardItemQuantity > 0)
                {
                    // Tops storage up to the reward quantity instead of adding it. For example,
                    // with 1 stored and a quantity of 3, it stores 2; with 3 or more stored, it
                    // adds nothing.
                    int curQuantity = BoardStorageManager.Instance.GetNumberInStorage(_taskMessage.skipRewardItemId);
                    // Set reward quantity to the one in the task, if we're under our max
                    if(curQuantity < _taskMessage.skipRewardItemQuantity){
                        // Add always adds, we only want to add the amount necessary to set to the task quantity
                        BoardStorageManager.Instance.StoreBoardItem(_taskMessage.skipRewardItemId, _taskMessage.skipRewardItemQuantity - curQuantity, true);
                    }   
                }

                // CompleteTask runs after the skip is recorded, because it returns early unless
                // IsComplete holds.
                QuestProgressDictionary.Instance.SkipQuestTask(this);
                this.CompleteTask();
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool MatchesCriteria(IMatchable eventReceived)
        {
            // No criteria means every event qualifies.
            if(_criteria == null || _criteria.Count == 0)
            {
                return true;
            }

            // Criteria are combined with AND, so the first failing matcher rejects the event.
            foreach(IRequirementMatcher criteria in _criteria)
            {
                if(!criteria.Matches(eventReceived))
                {
                    return false;
                }
            }
            return true;
        }

        public void OnEventReceived(IEvent eventReceived)
        {
			// do not receive on expired quests
			if (_quest.IsExpired)
            {
				return;
			}

            // Events that are not IMatchable bypass the criteria and go straight to the subclass.
            if (eventReceived is IMatchable && !MatchesCriteria((IMatchable)eventReceived))
            {
                return;
            }
            // The subclass returns true only when the event changed progress, and only then are
            // QuestManager and completion involved.
            if(HandleReceivedEvent(eventReceived))
            {
                OnTaskProgressed();
            }
        }

        protected void OnTaskProgressed()
        {
            // QuestManager hears about every progress step, including the one that completes the
            // task.
            QuestManager.Instance.QuestTaskProgress(this);
            if (IsComplete())
            {
                CompleteTask();
            }
        }

        private void CompleteTask()
        {
            // Called from both the progress path and Skip; it does nothing unless the task is
            // really complete.
            if (!IsComplete())
            {
                return;
            }

            // The task stops listening before the managers are told, so later events cannot add
            // progress to a finished task. The quest then checks whether all its tasks are done.
            Stop();
            QuestManager.Instance.QuestTaskComplete(this);
            _quest.CompleteIfPossible();
        }

        public bool ShouldSendChangeEventOnProgress()
        {
            // The mode comes from the subclass's SetSendChangeEventMode; any other value sends
            // nothing.
            switch(_sendCEMode)
            {
                case SendQTChangeEventMode.NeverSend:
                    return false;
                case SendQTChangeEventMode.SendOnCompletion:
                    return IsComplete();
                case SendQTChangeEventMode.AlwaysSend:
                    return true;
            }
            return false;
        }

        public void UpdateProgressAndCompleteIfNeeded()
        {
            // With the default UpdateProgress, this always runs the progress report and completion
            // check.
            if (UpdateProgress())
            {
                OnTaskProgressed();
            }
        }

        // allows tasks that need to refresh their progress before it is displayed to override this
        public virtual bool UpdateProgress()
        {
            // The default reports a change every time; subclasses that must recompute progress
            // before display override this.
            return true;
        }
    }
}
