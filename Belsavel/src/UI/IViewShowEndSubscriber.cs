using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told by ViewShowHideHelper when the view has finished showing.
	/// </summary>
	public interface IViewShowEndSubscriber : IViewEventSubscriber
	{
		void OnViewShowEnd(GameObject view);
	}
}
