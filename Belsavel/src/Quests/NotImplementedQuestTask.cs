/*
 * Placeholder task that never completes, never listens for events and has no real quest.
 */
using Belsavel.Core.GameContext;
using Belsavel.Events;

namespace Belsavel.Quests
{
	public class NotImplementedQuestTask : QuestTask
	{
		public NotImplementedQuestTask() : this(null, null)
		{
		
		}

		public NotImplementedQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest)
		{
			// Whatever message was passed in is replaced by a fresh one with questId -1.
			_taskMessage = new QuestTaskMessage();
			_taskMessage.questId = -1;
		}

		public override bool IsComplete()
		{
			return false;
		}

		public override void AttachToEvents()
		{
			//do nothing
		}

		protected override bool HandleReceivedEvent(IEvent eventReceived)
		{
			// Reports every event as handled without changing progress.
			return true;
		}

		public override void DetachFromEvents()
		{
			//do nothing
		}

		public override QuestTaskType GetTaskType()
		{
			return QuestTaskType.QuestTaskNone;
		}

		/// <summary>
		/// Leaves _sendCEMode as it is.
		/// </summary>
		protected override void SetSendChangeEventMode()
		{
		}
	}
}
