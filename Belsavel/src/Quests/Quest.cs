using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Rewards;

namespace Belsavel.Quests
{
	/// <summary>
	/// A quest built from its QuestMessage: its tasks come from the QuestTaskFactory (a task type
	/// with no class gets a NotImplementedQuestTask), its rewards from the reward* fields, and its
	/// state from the player's progress in the QuestProgressDictionary.
	/// </summary>
	public class Quest : IQuest
	{
		private QuestMessage _data;
		private List<IQuestTask> _tasks;
		private List<IReward> _rewards;

		public Quest(QuestMessage data)
		{
			_data = data;
			_tasks = new List<IQuestTask>();
			if (_data.tasks != null) {
				foreach (QuestTaskMessage taskMessage in _data.tasks) {
					IQuestTask task = QuestTaskFactory.MakeQuestTask(taskMessage, this);
					_tasks.Add(task ?? new NotImplementedQuestTask(taskMessage, this));
				}
			}
		}

		private QuestProgressMessage Progress
		{
			get { return QuestProgressDictionary.Instance.GetProgressForQuest(Id); }
		}

		private bool HasCustomType(QuestMessage.CustomType type)
		{
			return _data.customType == (int)type;
		}

		#region IQuest

		public int Id
		{
			get { return _data.questId; }
		}

		/// <summary>
		/// Built on first use from the reward fields; the item reward goes through RewardForItem,
		/// which turns loot-currency items into their currency.
		/// </summary>
		public List<IReward> Rewards
		{
			get {
				if (_rewards == null) {
					RewardDescriptor descriptor = new RewardDescriptor();
					descriptor.Cash = _data.rewardCash;
					descriptor.Cash2 = _data.rewardSecondary;
					descriptor.Experience = _data.rewardExperience;
					descriptor.FavorPoints = _data.rewardFavorPoints;
					descriptor.Food = _data.rewardFood;
					descriptor.Stars = _data.rewardStars;
					descriptor.Energy = _data.rewardEnergy;
					descriptor.ItemId = _data.rewardItemId;
					descriptor.ItemQuantity = _data.rewardItemQuantity;
					descriptor.UnlockItemId = _data.rewardUnlockItemId;
					descriptor.UnlockCraftId = _data.rewardUnlockCraftId;
					descriptor.UnlockExpansionId = _data.rewardUnlockExpansionId;

					IRewardFactory factory = RewardFactoryManager.GetFactory();
					_rewards = factory.MakeRewardsWithDescriptor(descriptor);
					if (descriptor.ItemId > 0 && descriptor.ItemQuantity > 0) {
						RewardFactory itemFactory = (factory as RewardFactory) ?? (RewardFactory)RewardFactoryManager.GetDefaultFactory();
						_rewards.Add(itemFactory.RewardForItem(descriptor.ItemId, descriptor.ItemQuantity, descriptor.ApplyItemReward, descriptor.CheckStorageCapacity));
					}
				}
				return _rewards;
			}
		}

		public List<IQuestTask> Tasks
		{
			get { return _tasks; }
		}

		public int DisplayOrderFlag
		{
			get { return _data.displayPriority; }
		}

		public bool IsGuided
		{
			get { return HasCustomType(QuestMessage.CustomType.Guided); }
		}

		public bool IsTutorial
		{
			get { return HasCustomType(QuestMessage.CustomType.Tutorial); }
		}

		public bool IsNew { get; set; }

		public bool IsAutoStart
		{
			get { return HasCustomType(QuestMessage.CustomType.HiddenAutoStart); }
		}

		public bool IsRecurring
		{
			get { return HasCustomType(QuestMessage.CustomType.Recurring); }
		}

		/// <summary>
		/// A quest that asks for another app to be installed.
		/// </summary>
		public bool IsCrossPromoQuest
		{
			get { return GetTasksWithType(QuestTaskType.QuestTaskInstallBinary).Count > 0; }
		}

		public bool IsFeatured
		{
			get { return HasCustomType(QuestMessage.CustomType.Featured); }
		}

		public bool IsTimeDependent
		{
			get { return _data.timeLimit > 0 || _data.expirationTime > 0; }
		}

		public bool IsComplete
		{
			get { return Progress != null && Progress.isComplete; }
		}

		/// <summary>
		/// The hidden custom types are not shown in the quest list.
		/// </summary>
		public bool IsVisible
		{
			get {
				return !HasCustomType(QuestMessage.CustomType.HiddenTrigger)
					&& !HasCustomType(QuestMessage.CustomType.HiddenTriggerNoPopup)
					&& !HasCustomType(QuestMessage.CustomType.HiddenAutoStart);
			}
		}

		/// <summary>
		/// Expired when the server says so, or when its end time (expirationTime, or the time limit
		/// counted from the start) has passed before completion.
		/// </summary>
		public bool IsExpired
		{
			get {
				QuestProgressMessage progress = Progress;
				if (progress != null && (progress.isExpired || progress.isComplete)) {
					return progress.isExpired;
				}
				long endTime = EndTime();
				return endTime > 0 && TimeUtils.Now > endTime;
			}
		}

		public long LastTouchedTime { get; private set; }

		public QuestMessage GetData()
		{
			return _data;
		}

		public void CompleteIfPossible()
		{
			if (CanComplete()) {
				QuestManager.Instance.QuestComplete(this);
			}
		}

		/// <summary>
		/// Within the level range, released, every parent complete and, when orParentIds are given,
		/// one of them complete.
		/// </summary>
		public bool CanStart()
		{
			if (IsComplete) {
				return false;
			}
			int level = UserInfo.Instance.Level;
			if (_data.minLevel > 0 && level < _data.minLevel) {
				return false;
			}
			if (_data.maxLevel > 0 && level > _data.maxLevel) {
				return false;
			}
			if (_data.releaseTime > 0 && TimeUtils.Now < _data.releaseTime) {
				return false;
			}
			if (_data.parentIds != null) {
				foreach (int parentId in _data.parentIds) {
					if (!IsQuestComplete(parentId)) {
						return false;
					}
				}
			}
			if (_data.orParentIds != null && _data.orParentIds.Length > 0) {
				foreach (int parentId in _data.orParentIds) {
					if (IsQuestComplete(parentId)) {
						return true;
					}
				}
				return false;
			}
			return true;
		}

		public bool CanComplete()
		{
			if (IsComplete || IsExpired) {
				return false;
			}
			foreach (IQuestTask task in _tasks) {
				if (!task.IsComplete()) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The quest's rewards are granted here, once the manager has recorded the completion.
		/// </summary>
		public void OnQuestCompleted()
		{
			Stop();
			foreach (IReward reward in Rewards) {
				reward.Apply();
			}
		}

		/// <summary>
		/// A new quest is started with the manager (start event, progress), then its unfinished
		/// tasks listen to their events; a quest whose tasks are all done completes.
		/// </summary>
		public void Start()
		{
			QuestManager.Instance.QuestStarted(this);
			foreach (IQuestTask task in _tasks) {
				task.SyncProgress();
				task.Start();
			}
			CompleteIfPossible();
		}

		public void Stop()
		{
			foreach (IQuestTask task in _tasks) {
				task.Stop();
			}
		}

		public void Touch()
		{
			LastTouchedTime = TimeUtils.Now;
		}

		public IQuestTask GetTaskWithIndex(int taskIndex)
		{
			foreach (IQuestTask task in _tasks) {
				if (task.TaskIndex == taskIndex) {
					return task;
				}
			}
			return null;
		}

		public List<IQuestTask> GetTasksWithType(QuestTaskType type)
		{
			List<IQuestTask> tasks = new List<IQuestTask>();
			foreach (IQuestTask task in _tasks) {
				if (task.GetTaskType() == type) {
					tasks.Add(task);
				}
			}
			return tasks;
		}

		/// <summary>
		/// Seconds left before the quest expires; 0 for a quest with no end time.
		/// </summary>
		public long GetTimeRemaining()
		{
			long endTime = EndTime();
			if (endTime <= 0) {
				return 0;
			}
			return System.Math.Max(endTime - TimeUtils.Now, 0);
		}

		#endregion

		private long EndTime()
		{
			long endTime = _data.expirationTime;
			QuestProgressMessage progress = Progress;
			if (_data.timeLimit > 0 && progress != null) {
				long limitEnd = progress.startTime + _data.timeLimit;
				if (endTime <= 0 || limitEnd < endTime) {
					endTime = limitEnd;
				}
			}
			return endTime;
		}

		private static bool IsQuestComplete(int questId)
		{
			QuestProgressMessage progress = QuestProgressDictionary.Instance.GetProgressForQuest(questId);
			return progress != null && progress.isComplete;
		}
	}
}
