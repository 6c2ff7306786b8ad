/*
 * Announces entry to wall edit mode for an item, under the identifier EnterWallEditMode.
 * Broadcasters build one with the item id. GetSharedEvent lazily creates a single instance through
 * the private constructor, and its ItemId stays 0.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    public class EnterWallEditModeEvent : IEvent
    {
        /// <summary>
        /// Set only by the public constructor; no setter exists.
        /// </summary>
        int _itemId;

        private static EnterWallEditModeEvent _sharedEvent;
        private static object _lock = new object();


        #region Constructors
        private EnterWallEditModeEvent()
        {
        }

        public EnterWallEditModeEvent(int itemId)
        {
            _itemId = itemId;
        }
        #endregion

        public static EnterWallEditModeEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new EnterWallEditModeEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        #region Properties
        public int ItemId { get { return _itemId; } }
        #endregion

        #region IEvent
        public string GetEventIdentifier()
        {
            return "EnterWallEditMode";
        }
        #endregion


    }
}
