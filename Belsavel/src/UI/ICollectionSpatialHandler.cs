namespace Belsavel.UI
{
	/// <summary>
	/// Scrolls a collection so that the element at an index is in view.
	/// </summary>
	public interface ICollectionSpatialHandler
	{
		void MoveToIndex(int index, bool animated = false);
	}
}
