namespace Belsavel.Energy
{
	/// <summary>
	/// Data source for energy
	/// </summary>
	public interface IEnergyDataSource
	{
		///<summary>
		///Recovery time for 1 energy in seconds
		///</summary>
		int EnergyRecoveryTime();
		/// <summary>
		/// The amount of energy restored each time one recovery interval passes.
		/// </summary>
		int EnergyIncrement();
	}
}
