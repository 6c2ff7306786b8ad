using Belsavel.Core;

namespace Belsavel.Events
{
	/// <summary>
	/// Listeners are given every event, so each one must filter by identifier.
	/// </summary>
	public interface IEventListener
	{
		// Begins listening to the events that this listener is subscribed to. It 
		// is up to each object to determine how this happens.
		void AttachToEvents();

		// Called each time this Listener receives an event. It is up to the 
		// specific listener to determine how to handle these.
		// Note that because this is behavior based, it will receive all Events, regardless of if it is subscribed
		//   to them, so care must be take by the receiver to determine if it is worth responding to.
		void OnEventReceived(IEvent eventReceived);

		// Contains the logic necessary to detach from the events that this 
		// listener is listening to. It is up to each Listener to determine how 
		// this happens.
		void DetachFromEvents();
	}
}
