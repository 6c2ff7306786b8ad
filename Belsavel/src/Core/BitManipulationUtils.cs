namespace Belsavel.Core
{
	/// <summary>
	/// Reads and writes one flag of a bit field; the flag is its bit value, e.g. 4, 8 or 0x800000
	/// (see ItemFlags).
	/// </summary>
	public static class BitManipulationUtils
	{
		public static bool GetBitValueForFlag(this int flags, int flag)
		{
			return (flags & flag) != 0;
		}

		/// <summary>
		/// Returns the new bit field; the given one is left as it was.
		/// </summary>
		public static int SetBitValueForFlag(this int flags, int flag, bool value)
		{
			return value ? (flags | flag) : (flags & ~flag);
		}
	}
}
