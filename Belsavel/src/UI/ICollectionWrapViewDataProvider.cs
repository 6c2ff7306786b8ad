namespace Belsavel.UI
{
	/// <summary>
	/// How many element objects a wrapping collection view keeps, and which data index comes first.
	/// </summary>
	public interface ICollectionWrapViewDataProvider
	{
		int GetAllocatedElementsCount();

		int GetStartingElementIndex();
	}
}
