namespace Belsavel.UI
{
	/// <summary>
	/// The data of a collection view: how many elements, and the prefab name of each.
	/// </summary>
	public interface ICollectionViewDataProvider
	{
		int GetElementsCount();

		string GetElementName(int index);
	}
}
