namespace Belsavel.Game
{
	/// <summary>
	/// The tail at the top of a page (every page but the last): it leads on to the next page.
	/// </summary>
	public class PageTailView : PageNodeView
	{
	}
}
