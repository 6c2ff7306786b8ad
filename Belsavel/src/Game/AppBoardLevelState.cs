using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// What the board states hand each other during a level: the swap being made, the matches to
	/// remove, the animations playing, and what was used.
	/// </summary>
	public class AppBoardLevelState
	{
		public TileSlot slot1Swapped;
		public TileSlot slot2Swapped;
		public ISpecialSwap specialSwap;

		/// <summary>
		/// A swap that would match, shown to a player who waits; null when none is shown.
		/// </summary>
		public List<TileSlot> suggestedMatch;

		public List<MatchedTiles> matchedTiles = new List<MatchedTiles>();
		public BoardAnimationList boardAnimations = new BoardAnimationList();

		public bool removedSpreadableThisTurn;

		/// <summary>
		/// Item ids of every boost used in the level, and of those paid for.
		/// </summary>
		public List<int> allItemsUsed = new List<int>();
		public List<int> allPaidItemsUsed = new List<int>();

		/// <summary>
		/// The top slot of every column, where new tiles come in.
		/// </summary>
		public List<TileSlot> entrances = new List<TileSlot>();

		/// <summary>
		/// Set once the level has ended; the board takes no more moves.
		/// </summary>
		public bool levelEnded;
	}
}
