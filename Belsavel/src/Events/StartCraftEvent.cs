/*
 * Event for starting a craft, broadcast as StartedCraft and keyed by craft id. ItemId just returns
 * CraftId, so item matching compares the craft id. GetSharedEvent lazily builds one instance with
 * CraftId 0.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class StartCraftEvent : IEvent, IItemMatchable
    {
        private static StartCraftEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public StartCraftEvent()
        {
        }

        public StartCraftEvent(int craftId)
        {
            // Only CraftId is stored and ItemId follows it, e.g. new StartCraftEvent(12).ItemId is
            // 12.
            CraftId = craftId;
        }
		#endregion

		public static StartCraftEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new StartCraftEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "StartedCraft";
        }

        public int CraftId { get; set; }
        public int ItemId { get { return CraftId; } }
    }
}
