/*
 * An IMatchable that also exposes an integer ItemId.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.GameContext;



namespace Belsavel.Core
{
	public interface IItemMatchable : IMatchable
	{
		int ItemId { get; }
	}
}
