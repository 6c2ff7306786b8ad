/*
 * Harvest event keyed directly by an item id, sent under the identifier HarvestedCraftWithItemId,
 * which differs from the class name. GetSharedEvent checks a static field again inside a lock, so
 * only one shared instance is ever created.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class HarvestCraftWithItemIdEvent : IEvent, IItemMatchable
    {
        private static HarvestCraftWithItemIdEvent _sharedEvent;
        private static object _lock = new object();



		#region Constructors
		public HarvestCraftWithItemIdEvent()
        {
        }

        public HarvestCraftWithItemIdEvent(int itemId)
        {
            ItemId = itemId;
        }
		#endregion

		public static HarvestCraftWithItemIdEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new HarvestCraftWithItemIdEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            // Listeners subscribe under this exact string, with Harvested rather than Harvest.
            return "HarvestedCraftWithItemId";
        }

        public int ItemId { get; set; }
    }
}
