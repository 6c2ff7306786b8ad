namespace Belsavel.Game
{
	/// <summary>
	/// Makes the effect of a special combination; null for None.
	/// </summary>
	public static class SpecialSwapFactory
	{
		public static ISpecialSwap MakeSpecialSwap(SpecialSwapType type)
		{
			return type == SpecialSwapType.None ? null : new SpecialSwap(type);
		}
	}
}
