namespace Belsavel.Game
{
	/// <summary>
	/// The head at the bottom of a page (every page but the first): it leads back to the previous
	/// page.
	/// </summary>
	public class PageHeadView : PageNodeView
	{
	}
}
