/*
 * Gives typed, read-only access to queue definitions kept in the base model's Data dictionary,
 * keyed by queue id. Values are stored as object and cast to T when read.
 */
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.GlobalCraftQueue
{ 
  public abstract class BaseGlobalCraftQueueList<T, S> : GameContextModel<GlobalCraftQueueDictionaryMessage, S> where T : IGlobalCraftQueueMessage where S : MonoBehaviour
  {
    protected BaseGlobalCraftQueueList() : base()
    {
    }
    
    public T this[int globalCraftQueueId]
    {
      // Throws on a missing id or on a stored value that is not a T. LoadById checks the key
      // first.
      get { return (T)Data.data[globalCraftQueueId]; }
    }
    
    public bool ContainsKey(int globalCraftQueueId)
    {
      return Data.data.ContainsKey(globalCraftQueueId);
    }
    
    /// <summary>
    /// Loads the queue with that id.  Does not raise an error.
    /// Returns null if not found.
    /// </summary>
    public T LoadById(int globalCraftQueueId)
    {
      if(!Data.data.ContainsKey(globalCraftQueueId))
        return default(T);
      
      return this[globalCraftQueueId];
    }
    
    public System.Collections.ICollection GlobalCraftQueues
    {
      get { return Data.data.Values; }
    }
  }
}
