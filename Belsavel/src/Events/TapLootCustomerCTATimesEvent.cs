/*
 * Event sent as TapLootCustomerCTATimes, with an item id exposed for item matching. Constructing
 * it with an id fills ItemId. GetSharedEvent returns one lazily created instance with ItemId 0,
 * guarded by a null check on each side of a lock.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class TapLootCustomerCTATimesEvent : IEvent, IItemMatchable
    {
        private static TapLootCustomerCTATimesEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public TapLootCustomerCTATimesEvent()
        {
        }
        
		public TapLootCustomerCTATimesEvent(int itemId)
        {
            ItemId = itemId;
        }
		#endregion

		/// <summary>
		/// The outer check avoids taking the lock once the instance exists.
		/// </summary>
		public static TapLootCustomerCTATimesEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new TapLootCustomerCTATimesEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "TapLootCustomerCTATimes";
        }

        public int ItemId { get; set; }
    }
}
