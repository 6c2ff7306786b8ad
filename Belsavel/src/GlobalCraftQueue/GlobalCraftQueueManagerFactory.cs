/*
 * Hands out one shared queue manager. It lazily builds a default GlobalCraftQueueManager, and
 * SetGlobalCraftQueueManager can swap in another IGlobalCraftQueueManager.
 */
using Belsavel.GlobalCraftQueue;

namespace Belsavel.GlobalCraftQueue
{
    public static class GlobalCraftQueueManagerFactory
    {
        private static IGlobalCraftQueueManager _globalCraftQueueManagerInstance;
        
        private static IGlobalCraftQueueManager _defaultGlobalCraftQueueManager;
        
        public static IGlobalCraftQueueManager GetGlobalCraftQueueManager()
        {
            // After a set with null, the next call falls back to the cached default.
            if (_globalCraftQueueManagerInstance == null)
            {
                _globalCraftQueueManagerInstance = GetDefaultGlobalCraftQueueManager();
            }
            return _globalCraftQueueManagerInstance;
        }
        
        public static IGlobalCraftQueueManager GetDefaultGlobalCraftQueueManager()
        {
            if (_defaultGlobalCraftQueueManager == null)
            {
                _defaultGlobalCraftQueueManager = new GlobalCraftQueueManager();
            }
            return _defaultGlobalCraftQueueManager;
        }
        
        /// <summary>
        /// Replaces the instance returned to every later caller, such as the queue list's button
        /// handlers. The default object stays cached.
        /// </summary>
        public static void SetGlobalCraftQueueManager(IGlobalCraftQueueManager globalCraftQueueManager)
        {
            _globalCraftQueueManagerInstance = globalCraftQueueManager;
        }
    }
}
