/*
 * Routes events through Messenger, using each event's identifier string as the channel name, and
 * defines the coins-earned event. Attaching and detaching read only the identifier of the event
 * passed in, so a shared instance without data works as the key. BroadcastEvent sends the full
 * event object to every listener on that identifier.
 */
using Belsavel.Core;

namespace Belsavel.Events
{
    public class EventManager
    {
        public static void AttachListenerToEvent(IEvent eventType, IEventListener listener)
        {
            Messenger.AddListener<IEvent>(eventType.GetEventIdentifier(), listener.OnEventReceived);
        }

        public static void DetachListenerForEvent(IEvent eventType, IEventListener listener)
        {
            // The identifier and listener method must match those used to attach.
            Messenger.RemoveListener<IEvent>(eventType.GetEventIdentifier(), listener.OnEventReceived);
        }

        public static void BroadcastEvent(IEvent eventSent)
        {
            Messenger.Broadcast(eventSent.GetEventIdentifier(), eventSent);
        }
    }

    class EarnCoinsEvent : IEvent
    {
        public float CoinsEarned;
        private static EarnCoinsEvent _sharedEvent;
        private static object _lock = new object();



		#region Constructors
		public EarnCoinsEvent()
        {
        }

        /// <summary>
        /// The earned amount is a float, unlike the int coin counts in the quest events.
        /// </summary>
        public EarnCoinsEvent(float delta)
        {
            CoinsEarned = delta;
        }
		#endregion

		public static EarnCoinsEvent GetSharedEvent()
        {
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new EarnCoinsEvent();
                    }
                }
            }
            return _sharedEvent;
        }


        public string GetEventIdentifier()
        {
            return "EarnCoins";
        }
    }

}
