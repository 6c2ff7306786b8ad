/*
 * The kinds of listener-stack change: Push, Pop and Remove, with implicit values 0 to 2.
 */
namespace Belsavel.Core
{
	public enum ListenerStackActionType
	{
		Push, 
		Pop,
		Remove,
	}
}
