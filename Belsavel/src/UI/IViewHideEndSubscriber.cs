using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told by ViewShowHideHelper when the view has finished hiding.
	/// </summary>
	public interface IViewHideEndSubscriber : IViewEventSubscriber
	{
		void OnViewHideEnd(GameObject view);
	}
}
