using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told by ViewShowHideHelper when the view starts to hide.
	/// </summary>
	public interface IViewHideBeginSubscriber : IViewEventSubscriber
	{
		void OnViewHideBegin(GameObject view);
	}
}
