using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told by ViewShowHideHelper once when the view is dismissed (after hiding, or when it is destroyed).
	/// </summary>
	public interface IViewDismissSubscriber : IViewEventSubscriber
	{
		void OnViewDismiss(GameObject view);
	}
}
