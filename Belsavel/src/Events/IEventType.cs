/*
 * An internal counterpart of IEvent, also identified by a string. It is not visible outside its
 * assembly.
 */
namespace Belsavel.Events
{
	internal interface IEventType
	{
		string GetEventIdentifier ();
	}
}
