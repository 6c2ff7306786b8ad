namespace Belsavel.UI
{
	/// <summary>
	/// The animated half of a view's show and hide (AnimatorShowHideDelegate). ViewShowHideHelper
	/// begins the show or hide here and sets the completion callbacks, whose setters add a callback.
	/// </summary>
	public interface IViewShowHideDelegate
	{
		StateEventCallback OnViewDelegateShowComplete { get; set; }

		StateEventCallback OnViewDelegateHideComplete { get; set; }

		void BeginViewDelegateShow();

		void BeginViewDelegateHide();
	}
}
