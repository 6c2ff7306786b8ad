namespace Belsavel.UI
{
	/// <summary>
	/// Marks a collection element that an IElementSelector can select.
	/// </summary>
	public interface ISelectableElement
	{
	}
}
