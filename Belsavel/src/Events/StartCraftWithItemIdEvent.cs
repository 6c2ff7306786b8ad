/*
 * Craft-start event keyed by an item id instead of a craft id. It is broadcast as
 * StartedCraftWithItemId, so its listeners are separate from those of StartedCraft. GetSharedEvent
 * builds one instance on first use, checking the field again inside the lock.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class StartCraftWithItemIdEvent : IEvent, IItemMatchable
    {
        private static StartCraftWithItemIdEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public StartCraftWithItemIdEvent()
        {
        }

        public StartCraftWithItemIdEvent(int itemId)
        {
            ItemId = itemId;
        }
		#endregion

		public static StartCraftWithItemIdEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new StartCraftWithItemIdEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "StartedCraftWithItemId";
        }

        /// <summary>
        /// Set by the constructor or later through the public setter.
        /// </summary>
        public int ItemId { get; set; }
    }
}
