/*
 * Event for coins spent on a quest task, sent as SpendCoinsOnQuest, with the amount, quest id and
 * task index in public fields. The constructor stores its delta argument as coinsSpent.
 * GetSharedEvent lazily creates one instance whose fields start at 0.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class SpendCoinsOnQuestEvent : IEvent
    {
        public int coinsSpent;
        public int questId;
        public int taskIndex;
        private static SpendCoinsOnQuestEvent _sharedEvent;
        private static object _lock = new object();
        
		#region Constructors
		public SpendCoinsOnQuestEvent()
		{
		}
		
		public SpendCoinsOnQuestEvent(int delta, int questId, int taskIndex)
		{
			coinsSpent = delta;
			this.questId = questId;
			this.taskIndex = taskIndex;
		}
		#endregion

		public static SpendCoinsOnQuestEvent GetSharedEvent()
		{
			if (_sharedEvent == null)
			{
				lock (_lock)
				{
					if (_sharedEvent == null)
					{
						_sharedEvent = new SpendCoinsOnQuestEvent();
					}
				}
			}
			return _sharedEvent;
		}

        public string GetEventIdentifier()
        {
            return "SpendCoinsOnQuest";
        }
    }
}
