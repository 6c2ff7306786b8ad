using Belsavel.Core;
using UnityEngine;

namespace Belsavel.GlobalCraftQueue
{
  /// <summary>
  /// Concrete list of global craft queue definitions, used through
  /// Singleton&lt;GlobalCraftQueueList&gt;.
  /// </summary>
  public class GlobalCraftQueueList : BaseGlobalCraftQueueList<IGlobalCraftQueueMessage, GlobalCraftQueueList>
  {
    public GlobalCraftQueueList() : base()
    {
    }
  }
}
