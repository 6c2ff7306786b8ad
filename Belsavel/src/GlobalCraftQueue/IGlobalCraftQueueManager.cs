/*
 * Manages global craft queues by queue id and slot index. It covers fertilize and unlock costs,
 * time remaining, enqueue, fertilize, store and unlock, adding missing queues, and checks for full
 * or locked queues. Cost and time queries take the current time from the caller as a long.
 */
using System.Collections.Generic;

namespace Belsavel.GlobalCraftQueue
{
	public interface IGlobalCraftQueueManager
	{
		int GetFertilizeCost(int craftQueueId, int slotIndex, long now);
		long TimeRemainingUntilSlotFinishes(int craftQueueId, int slotIndex, long now);
		int UnlockNextSlotCost(int craftQueueId);
		bool EnqueueGlobalCraft(int craftQueueId, int craftId);
		bool FertilizeGlobalCraft(int craftQueueId, int slotIndex);
		bool StoreGlobalCraft(int craftQueueId);
		bool UnlockNextSlot(int craftQueueId);
		void AddGlobalCraftQueuesIfMissing(List<int> craftQueueIds);
		void AddIndividualGlobalCraftQueueIfMissing(int craftQueueId);
		bool IsGlobalCraftQueueFull(int globalCraftQueueId);
		bool IsGlobalCraftQueueLocked(int globalCraftQueueId);
	}
}
