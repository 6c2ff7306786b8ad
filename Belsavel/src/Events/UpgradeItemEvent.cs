/*
 * Hands out one lazily created shared upgrade event, built under a lock on first request, while
 * the constructors allow standalone instances. GetEventIdentifier names the channel, and ItemId
 * carries the upgraded item for matching.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    /// <summary>
    /// Announces an item upgrade, matched by ItemId.
    /// </summary>
    class UpgradeItemEvent : IEvent, IItemMatchable
    {
        private static UpgradeItemEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public UpgradeItemEvent()
        {
        }
        
		public UpgradeItemEvent(int itemId)
        {
            ItemId = itemId;
        }
		#endregion

		/// <summary>
		/// A reused instance. Set ItemId before each broadcast.
		/// </summary>
		public static UpgradeItemEvent GetSharedEvent()
        {
            // The unlocked check lets later calls skip locking. The inner check stops two threads
            // that both saw null from each creating an instance.
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new UpgradeItemEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "UpgradeItem";
        }

        public int ItemId { get; set; }
    }
}
