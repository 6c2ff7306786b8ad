/*
 * Event for gaining an item, identified as GainItem, carrying the item id for item matching and a
 * quantity. GetSharedEvent builds its shared instance with the parameterless constructor, so both
 * values are 0 until set.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    public class GainItemEvent : IEvent, IItemMatchable
    {
        private static GainItemEvent _sharedEvent;
        private static object _lock = new object();


		#region Constructors
		public GainItemEvent()
        {
        }

        /// <summary>
        /// Quantity defaults to 1, e.g. new GainItemEvent(5) means one of item 5.
        /// </summary>
        public GainItemEvent(int itemId, int quantity = 1)
        {
            ItemId = itemId;
            Quantity = quantity;
        }
		#endregion

		public static GainItemEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new GainItemEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        #region IEvent
        public string GetEventIdentifier()
        {
            return "GainItem";
        }

        public int ItemId { get; set; }
        public int Quantity { get; set; }
        #endregion
    }
}
