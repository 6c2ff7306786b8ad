/*
 * Craft lifecycle: start by craft id, fertilize, and read the maturity, elapsed and remaining
 * time, and fertilize cost.
 */
namespace Belsavel.Crafting
{
	public interface ICraftModel
	{
		bool StartCraft(int craftId);
		bool Fertilize();
		int CraftMaturity { get; }
		int CraftTimeElapsed { get; }
		int CraftTimeRemaining { get; }
		int FertilizeCost { get; }
	}
}
