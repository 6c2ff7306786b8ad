/*
 * Counts an item-gain quest task's progress by listening for gain and upgrade events and passing
 * their amounts to the base QuestTask. AttachToEvents and DetachFromEvents work on the same pair
 * of shared events, so each attach needs a matching detach.
 */
using Belsavel.Core.GameContext;
using Belsavel.Events;

namespace Belsavel.Quests
{
	internal class GainItemQuestTask : QuestTask
	{
		public GainItemQuestTask(QuestTaskMessage message, IQuest quest) : base(message, quest)
		{

		}

		public override void AttachToEvents()
		{
			EventManager.AttachListenerToEvent(GainItemEvent.GetSharedEvent(), this);
			EventManager.AttachListenerToEvent(UpgradeItemEvent.GetSharedEvent(), this);
		}

		protected override bool HandleReceivedEvent(IEvent eventReceived)
		{
			// Upgrades are checked first, and each one adds exactly 1 to progress whatever the
			// item.
			UpgradeItemEvent upgradeEvent = eventReceived as UpgradeItemEvent;
			if (upgradeEvent != null)
			{
				AddToProgress(1.0);
				return true;
			}

			GainItemEvent gainEvent = eventReceived as GainItemEvent;
			if (gainEvent != null)
			{
				// A gain of 3 items adds 3.0.
				AddToProgress(gainEvent.Quantity);
				return true;
			}

			// Any other event type is reported as not handled.
			return false;
		}

		public override void DetachFromEvents()
		{
			EventManager.DetachListenerForEvent(GainItemEvent.GetSharedEvent(), this);
			EventManager.DetachListenerForEvent(UpgradeItemEvent.GetSharedEvent(), this);
		}

		public override QuestTaskType GetTaskType()
		{
			return QuestTaskType.QuestTaskItemGain;
		}

		protected override void SetSendChangeEventMode()
		{
			// Progress changes from this task raise no change event.
			_sendCEMode = SendQTChangeEventMode.NeverSend;
		}
	}
}
