/*
 * Event for harvesting a craft, identified as HarvestCraft and keyed by craft id. Item matching
 * reads ItemId, which returns CraftId, so matchers compare against the craft id. GetSharedEvent
 * lazily creates one instance under a lock.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class HarvestCraftEvent : IEvent, IItemMatchable
    {
        private static HarvestCraftEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public HarvestCraftEvent()
        {
        }

        public HarvestCraftEvent(int craftId)
        {
            CraftId = craftId;
        }
		#endregion

		public static HarvestCraftEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new HarvestCraftEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "HarvestCraft";
        }

        public int CraftId { get; set; }
        /// <summary>
        /// A read-only alias; setting CraftId changes it too.
        /// </summary>
        public int ItemId { get { return CraftId; } }
    }
}
