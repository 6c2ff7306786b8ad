namespace Belsavel.UI
{
	/// <summary>
	/// A view controller kept by ViewControllerPool: presented when the pool makes it, dismissed when
	/// the pool drops it.
	/// </summary>
	public interface IPoolableViewController
	{
		void Present();

		void Dismiss();
	}
}
