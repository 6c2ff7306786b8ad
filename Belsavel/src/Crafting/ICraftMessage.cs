/*
 * Wraps a CraftMessage and computes a fertilize cost from the time remaining.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	public interface ICraftMessage
	{
		CraftMessage BaseCraft { get; }
		int FertilizeCost(long timeRemaining);
	}
}
