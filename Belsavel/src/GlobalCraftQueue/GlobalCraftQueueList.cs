using Belsavel.Core;
using UnityEngine;

namespace Belsavel.GlobalCraftQueue
{
  /// <summary>
  /// Concrete list of global craft queue definitions, used through
  /// Singleton&lt;GlobalCraftQueueList&gt;. Its handlers are the queue view's buttons, run by the
  /// queue manager.
  /// </summary>
  public class GlobalCraftQueueList : BaseGlobalCraftQueueList<IGlobalCraftQueueMessage, GlobalCraftQueueList>
  {
    public GlobalCraftQueueList() : base()
    {
    }

    public void OnEnqueueButtonPressed(int craftQueueId, int craftId)
    {
      GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager().EnqueueGlobalCraft(craftQueueId, craftId);
    }

    public void OnSpeedUpButtonPressed(int craftQueueId, int slotIndex)
    {
      GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager().FertilizeGlobalCraft(craftQueueId, slotIndex);
    }

    public void OnStoreButtonPressed(int craftQueueId)
    {
      GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager().StoreGlobalCraft(craftQueueId);
    }

    public void OnUnlockSlotButtonPressed(int craftQueueId)
    {
      GlobalCraftQueueManagerFactory.GetGlobalCraftQueueManager().UnlockNextSlot(craftQueueId);
    }
  }
}
