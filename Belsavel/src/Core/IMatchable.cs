namespace Belsavel.Core
{
	/// <summary>
	/// Marks an event or value that a requirement matcher can test; IItemMatchable and
	/// IKeyValueMatchableHolder say what it can be matched by.
	/// </summary>
	public interface IMatchable
	{
	}
}
