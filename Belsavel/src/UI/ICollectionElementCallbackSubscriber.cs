namespace Belsavel.UI
{
	/// <summary>
	/// Told when a collection element is bound to a data index and when it is released.
	/// </summary>
	public interface ICollectionElementCallbackSubscriber
	{
		void OnSetupElement(ICollectionViewElement element);

		void OnCleanupElement(ICollectionViewElement element);
	}
}
