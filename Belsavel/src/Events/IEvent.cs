/*
 * An event that identifies itself by a string.
 */
namespace Belsavel.Events
{
	public interface IEvent
	{
		string GetEventIdentifier();
	}
}
