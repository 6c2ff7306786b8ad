/*
 * An energy pool with current and max values and timers to the next and to full energy.
 * AddToEnergy returns an int and takes a flag for exceeding the max.
 */
namespace Belsavel.Energy
{
	public interface IEnergyManager
	{	
		int Energy();
		int MaxEnergy();
		int AddToEnergy(int change, bool allowOverMax);
		int TimeUntilNextEnergy();
		int TimeUntilFullEnergy();
	}
}
