namespace Belsavel.UI
{
	/// <summary>
	/// Sets up and cleans up the selection state of collection elements as they are bound.
	/// </summary>
	public interface IElementSelector
	{
		void SetupSelectionObject(ISelectableElement element);

		void CleanupSelectionObject(ISelectableElement element);
	}
}
