namespace Belsavel.UI
{
	/// <summary>
	/// A component on an element object; Index is the data index it is bound to.
	/// </summary>
	public interface ICollectionViewElement
	{
		int Index { get; set; }
	}
}
