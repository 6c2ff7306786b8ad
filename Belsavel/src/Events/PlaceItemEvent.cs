/*
 * Event for placing an item, sent as PlaceItem, with the placed item id exposed through
 * IItemMatchable. GetSharedEvent lazily builds one instance with ItemId 0, taking a lock only
 * while the field is still null.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class PlaceItemEvent : IEvent, IItemMatchable
    {
        private static PlaceItemEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public PlaceItemEvent()
        {
        }

        public PlaceItemEvent(int itemId)
        {
            ItemId = itemId;
        }
		#endregion

		public static PlaceItemEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new PlaceItemEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "PlaceItem";
        }

        /// <summary>
        /// The setter is public, so any holder of the shared instance can change its id.
        /// </summary>
        public int ItemId { get; set; }
    }
}
