/*
 * A quest: identity, rewards, tasks, display and type flags, state flags such as complete, visible
 * and expired, lifecycle calls such as start, stop, touch and complete, and task lookup by index
 * or type.
 */
using System.Collections.Generic;
using Belsavel.Core.GameContext;
using Belsavel.Rewards;

namespace Belsavel.Quests
{
	public interface IQuest
	{
		int Id { get; }
		List<IReward> Rewards { get; }
		List<IQuestTask> Tasks { get; }
		int DisplayOrderFlag { get; }
		bool IsGuided { get; }
		bool IsTutorial { get; }
		/// <summary>
		/// IsNew is the only settable member of the quest.
		/// </summary>
		bool IsNew { get; set; }
		bool IsAutoStart { get; }
		bool IsRecurring { get; }
		bool IsCrossPromoQuest { get; }
		bool IsFeatured { get; }

		/// <summary>
		/// If the quest has a time dependent task.
		/// </summary>
		/// <value><c>true</c> if this instance is time dependent; otherwise, <c>false</c>.</value>
		bool IsTimeDependent { get; }

		bool IsComplete { get; }
		bool IsVisible { get; }
		bool IsExpired { get; }
		long LastTouchedTime { get; }
		QuestMessage GetData();
		void CompleteIfPossible();
		bool CanStart();
		bool CanComplete();
		void OnQuestCompleted();
		void Start();
		void Stop();
		void Touch();
		IQuestTask GetTaskWithIndex(int taskIndex);
		List<IQuestTask> GetTasksWithType(QuestTaskType type);
		long GetTimeRemaining();
	}
}
