/*
 * Block expansion event, identified as ExpandBlock, that exposes the expansion id as ItemId so
 * item matching can use it. GetSharedEvent lazily keeps one data-free instance, built under a
 * lock.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class ExpandBlockEvent : IEvent, IItemMatchable
    {
        private static ExpandBlockEvent _sharedEvent;
        private static object _lock = new object();



		#region Constructors
		public ExpandBlockEvent()
        {
        }

        public ExpandBlockEvent(int expansionId)
        {
            // The expansion id is stored in ItemId; no separate field holds it.
            ItemId = expansionId;
        }
		#endregion

		public static ExpandBlockEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new ExpandBlockEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "ExpandBlock";
        }

        public int ItemId { get; set; }
    }
}
