namespace Belsavel.Core
{
	/// <summary>
	/// A load or download that finishes later: Error is null unless it failed, and Progress runs
	/// from 0 to 1.
	/// </summary>
	public interface IAsyncRequest
	{
		string Error { get; }
		bool IsFinished { get; }
		float Progress { get; }
	}
}
