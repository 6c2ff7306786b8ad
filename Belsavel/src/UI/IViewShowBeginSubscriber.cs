using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told by ViewShowHideHelper when the view starts to show.
	/// </summary>
	public interface IViewShowBeginSubscriber : IViewEventSubscriber
	{
		void OnViewShowBegin(GameObject view);
	}
}
