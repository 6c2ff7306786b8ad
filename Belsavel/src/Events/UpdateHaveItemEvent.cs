/*
 * Event sent as UpdateHaveItem that carries an item id for item matching. GetSharedEvent gives it
 * a lazily created shared instance, as in the other events.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class UpdateHaveItemEvent : IEvent, IItemMatchable
    {
        private static UpdateHaveItemEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public UpdateHaveItemEvent()
        {
        }
        
		/// <summary>
		/// The item id is the only data; unlike GainItemEvent there is no quantity.
		/// </summary>
		public UpdateHaveItemEvent(int itemId)
        {
            ItemId = itemId;
        }
		#endregion

		/// <summary>
		/// Returns the same object on every call after the first.
		/// </summary>
		public static UpdateHaveItemEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new UpdateHaveItemEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "UpdateHaveItem";
        }

        public int ItemId { get; set; }
    }
}
