using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// What set a removal off: a special tile or a boost, where it started, which rows and columns it
	/// sweeps, and how long the removal waits for its animation.
	/// </summary>
	public class SpecialTileActivation
	{
		public float removalDelay;
		public SpecialTileType specialTileType;
		public TileSlot origin;
		public BonusType bonusType;
		public HashSet<int> affectedRows;
		public HashSet<int> affectedColumns;
	}
}
