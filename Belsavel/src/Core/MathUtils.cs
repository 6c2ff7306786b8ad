namespace Belsavel.Core
{
	public static class MathUtils
	{
		/// <summary>
		/// Wraps value into [min, max): -1 in [0, 5) gives 4, and 7 gives 2.
		/// </summary>
		public static int Wrap(int value, int min, int max)
		{
			int range = max - min;
			int offset = (value - min) % range;
			if (offset < 0)
			{
				offset += range;
			}
			return min + offset;
		}

		/// <summary>
		/// A stable, non-negative hash of the text and the seed: the same pair always gives the same
		/// number, on every device and run.
		/// </summary>
		public static int ComputeHash(string text, int seed)
		{
			unchecked
			{
				int hash = seed;
				foreach (char c in text ?? string.Empty)
				{
					hash = hash * 31 + c;
				}
				return hash & 0x7FFFFFFF;
			}
		}
	}
}
