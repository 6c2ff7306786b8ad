/*
 * Event for a binary reaching a new level, carrying the binary id and the level. Its identifier is
 * the literal LeveUpBinary. Attaching through an instance of this class, such as the shared one
 * from GetSharedEvent, avoids retyping that string.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class LevelUpBinaryEvent : IEvent
    {
        private static LevelUpBinaryEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public LevelUpBinaryEvent()
        {
        }

        public LevelUpBinaryEvent(int binaryId, int binaryLevel)
        {
            BinaryId = binaryId;
            BinaryLevel = binaryLevel;
        }
		#endregion

		public static LevelUpBinaryEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new LevelUpBinaryEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "LeveUpBinary";
        }

        public int BinaryId { get; set; }
        public int BinaryLevel { get; set; }
    }
}
