/*
 * A quest task, plus the modes for when its change events are sent: never, on completion, or
 * always.
 */
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
	public enum SendQTChangeEventMode
	{
		NeverSend, 
		SendOnCompletion,
		AlwaysSend,
	}
	
	
	public interface IQuestTask
	{
		int QuestId { get; }
		int TaskIndex { get; }
		int SkipCost { get; }
		bool IsComplete();
		/// <summary>
		/// Progress and target are both doubles, so progress is measured against the target.
		/// </summary>
		double GetProgress();
		double GetTarget();
		QuestTaskType GetTaskType();
		void Start();
		void Stop();
		bool ShouldSendChangeEventOnProgress();
		QuestTaskMessage GetData();
		void SyncProgress();
		bool Skip();
		void UpdateProgressAndCompleteIfNeeded();
		bool UpdateProgress();
	}
}
