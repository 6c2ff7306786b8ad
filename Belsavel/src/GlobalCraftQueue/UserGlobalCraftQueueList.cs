using Belsavel.Core;

namespace Belsavel.GlobalCraftQueue
{
  /// <summary>
  /// The player's global craft queues from the game context, keyed by craft queue id. The
  /// methods change the queues in place; the change events are sent by GlobalCraftQueueManager.
  /// </summary>
  public class UserGlobalCraftQueueList : GameContextModel<UserGlobalCraftQueueDictionaryMessage, UserGlobalCraftQueueList>
  {
    public bool ContainsKey(int craftQueueId)
    {
      return Data != null && Data.data.ContainsKey(craftQueueId);
    }

    /// <summary>
    /// Returns null if the player has no queue with that id.
    /// </summary>
    public UserGlobalCraftQueueMessage LoadByCraftQueueId(int craftQueueId)
    {
      if (!ContainsKey(craftQueueId))
        return null;

      return Data.data[craftQueueId];
    }

    /// <summary>
    /// Adds the craft at the end of the queue, not yet finished.
    /// </summary>
    public void EnqueueCraft(int craftQueueId, int craftId)
    {
      var queue = LoadByCraftQueueId(craftQueueId);
      if (queue == null)
        return;

      var craftState = new UserGlobalCraftStateMessage();
      craftState.craftId = craftId;
      craftState.state = UserGlobalCraftState.None;
      queue.queueCrafts.Add(craftState);
    }

    /// <summary>
    /// Removes the front craft.
    /// </summary>
    public void DequeueCraft(int craftQueueId)
    {
      var queue = LoadByCraftQueueId(craftQueueId);
      if (queue == null || queue.queueCrafts.Count == 0)
        return;

      queue.queueCrafts.RemoveAt(0);
    }

    /// <summary>
    /// Finishes every craft up to and including the slot, and the crafts behind it start
    /// building at now.
    /// </summary>
    public void FertilizeSlot(int craftQueueId, int slotIndex, long now)
    {
      var queue = LoadByCraftQueueId(craftQueueId);
      if (queue == null)
        return;

      for (int i = 0; i <= slotIndex && i < queue.queueCrafts.Count; ++i)
      {
        queue.queueCrafts[i].state = UserGlobalCraftState.Fertilized;
      }
      queue.startTime = now;
    }

    /// <summary>
    /// Marks the crafts before the slot as complete, so they add no more build time. Example:
    /// slot 2 completes slots 0 and 1.
    /// </summary>
    public void CompleteCraftsUpToSlot(int craftQueueId, int slotIndex)
    {
      var queue = LoadByCraftQueueId(craftQueueId);
      if (queue == null)
        return;

      for (int i = 0; i < slotIndex && i < queue.queueCrafts.Count; ++i)
      {
        queue.queueCrafts[i].state = UserGlobalCraftState.Complete;
      }
    }

    public void UnlockNextSlot(int craftQueueId)
    {
      var queue = LoadByCraftQueueId(craftQueueId);
      if (queue == null)
        return;

      queue.unlockedSlots++;
    }

    /// <summary>
    /// Puts the queue under its craftQueueId, replacing any queue there. Does nothing before the
    /// game context has delivered the list.
    /// </summary>
    public void UpdateOrAddUserGlobalCraftQueue(UserGlobalCraftQueueMessage userGlobalCraftQueue)
    {
      if (Data == null)
        return;

      Data.data[userGlobalCraftQueue.craftQueueId] = userGlobalCraftQueue;
    }
  }
}
