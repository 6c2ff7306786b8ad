namespace Belsavel.Core
{
	/// <summary>
	/// Pooled objects reset their state in OnReuse and release references in OnStore.
	/// </summary>
	public interface IRecyclable
	{
        void OnReuse(); // GameObjectRecycler: just after instantiating new object / recycling an object
        void OnStore(); // GameObjectRecycler: just before recycling object
    }
}
