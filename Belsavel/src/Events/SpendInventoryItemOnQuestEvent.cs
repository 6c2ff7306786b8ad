/*
 * Event for spending inventory items on a quest task, sent under the identifier
 * SpendInventoryItemOnQuestEvent, which unlike the others ends in Event. Item id, quantity, quest
 * id and task index are public fields. The read-only ItemId property exposes itemId for item
 * matching, and GetSharedEvent lazily creates one zeroed instance.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class SpendInventoryItemOnQuestEvent : IEvent, IItemMatchable
    {
        public int itemId;
        public int itemQuantity;
        public int questId;
        public int taskIndex;
        private static SpendInventoryItemOnQuestEvent _sharedEvent;
        private static object _lock = new object();
        
		#region Constructors
		public SpendInventoryItemOnQuestEvent()
        {
        }
		
		public SpendInventoryItemOnQuestEvent(int itemId, int itemQuantity, int questId, int taskIndex)

		{
			this.itemId = itemId;
			this.itemQuantity = itemQuantity;
			this.questId = questId;
            this.taskIndex = taskIndex;
        }
		#endregion

		public static SpendInventoryItemOnQuestEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new SpendInventoryItemOnQuestEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "SpendInventoryItemOnQuestEvent";
        }

        /// <summary>
        /// Writes go through the itemId field; this property only reads it.
        /// </summary>
        public int ItemId {
            get
            {
                return itemId;
            }
        }
    }
}
