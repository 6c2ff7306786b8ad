namespace Belsavel.Currency
{
	/// <summary>
	/// Prorates a speed-up cost linearly by the share of the time still to run.
	/// </summary>
	public class CurrencyConverter : ICurrencyConverter
	{
		/// <summary>
		/// The seconds left are rounded up to whole time intervals, the cost up to a whole
		/// amount: a cost of 10 for 100 seconds with 33 seconds left gives 4. Nothing left costs 0;
		/// no maturity, or more time left than the maturity, costs the full base cost.
		/// </summary>
		public int ProratedFertilizeCost(int maturity, int baseFertilizeCost, int secondsToMaturity, int timeInterval = 1)
		{
			if (baseFertilizeCost <= 0 || secondsToMaturity <= 0)
			{
				return 0;
			}
			if (maturity <= 0 || secondsToMaturity >= maturity)
			{
				return baseFertilizeCost;
			}
			if (timeInterval < 1)
			{
				timeInterval = 1;
			}

			long intervalsLeft = ((long)secondsToMaturity + timeInterval - 1) / timeInterval;
			long secondsCounted = System.Math.Min(intervalsLeft * timeInterval, (long)maturity);
			long cost = ((long)baseFertilizeCost * secondsCounted + maturity - 1) / maturity;
			return (int)cost;
		}
	}
}
