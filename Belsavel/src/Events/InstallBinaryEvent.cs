/*
 * Event identified as InstallBinary that carries the id of the installed binary. It has no ItemId
 * and does not implement IItemMatchable, unlike the craft events. GetSharedEvent lazily creates
 * one instance with BinaryId 0.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    class InstallBinaryEvent : IEvent
    {
        private static InstallBinaryEvent _sharedEvent;
        private static object _lock = new object();

		#region Constructors
		public InstallBinaryEvent()
        {
        }

        public InstallBinaryEvent(int binaryId)
        {
            BinaryId = binaryId;
        }
		#endregion

		public static InstallBinaryEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        // Only the first caller to get here creates the instance; later callers
                        // find it already set.
                        _sharedEvent = new InstallBinaryEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "InstallBinary";
        }

        public int BinaryId { get; set; }
    }
}
