using System;

namespace Belsavel.Game
{
	/// <summary>
	/// Hooks that a level's in-game tutorial listens to: a swap made on the board and a boost used on
	/// a slot. While a tutorial step asks for a boost on one slot, only that slot may be chosen.
	/// </summary>
	public static class TutorialAction
	{
		public static event Action SwapMade = delegate {};
		public static event Action<IBoost> BoostUsedOnSlot = delegate {};

		/// <summary>
		/// The slot a tutorial step asks the boost to be used on; null lets any slot be chosen.
		/// </summary>
		public static Belsavel.Puzzle.TileSlotMessage requiredBoostSlot;

		public static void OnSwapMade()
		{
			SwapMade();
		}

		public static void OnBoostUsedOnSlot(IBoost boost)
		{
			requiredBoostSlot = null;
			BoostUsedOnSlot(boost);
		}

		public static bool AllowsBoostOnSlot(TileSlot slot)
		{
			return requiredBoostSlot == null || (requiredBoostSlot.x == slot.X && requiredBoostSlot.y == slot.Y);
		}
	}
}
