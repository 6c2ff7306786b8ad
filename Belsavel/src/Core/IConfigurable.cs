namespace Belsavel.Core
{
	/// <summary>
	/// A view that its controller fills in once the view exists.
	/// </summary>
	public interface IConfigurable<T>
	{
		void Configure(T config);
	}
}
