namespace Belsavel.UI
{
	/// <summary>
	/// Tells a ViewControllerPool how many controllers to keep, makes new ones and refreshes kept
	/// ones for their index.
	/// </summary>
	public interface IViewControllerPoolDelegate<T> where T : IPoolableViewController
	{
		int PoolCount { get; }

		T MakePoolableViewController(int index);

		void RefreshPoolableViewController(T viewController, int index);
	}
}
