namespace Belsavel.UI
{
	/// <summary>
	/// Marker for anything that subscribes to a view's ViewShowHideHelper; the events it gets are
	/// the sub-interfaces it also implements (IViewShowBeginSubscriber and the others).
	/// </summary>
	public interface IViewEventSubscriber
	{
	}
}
