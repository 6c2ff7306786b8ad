using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// The slots one match (or one special effect) removes, the neighbours it touches, and the special
	/// tile it leaves behind. Instances come from Registry and go back to it once removed.
	/// </summary>
	public class MatchedTiles : IMatchedTiles, IRecyclable
	{
		/// <summary>
		/// A pool of MatchedTiles; Fetch hands out a reset one.
		/// </summary>
		public static class Registry
		{
			private static readonly Stack<MatchedTiles> _pool = new Stack<MatchedTiles>();

			public static MatchedTiles Fetch()
			{
				MatchedTiles matchedTiles = _pool.Count > 0 ? _pool.Pop() : new MatchedTiles();
				matchedTiles.OnReuse();
				return matchedTiles;
			}

			public static void Store(MatchedTiles matchedTiles)
			{
				matchedTiles.OnStore();
				_pool.Push(matchedTiles);
			}
		}

		private HashSet<ITileSlot> _tileSlots = new HashSet<ITileSlot>();
		public HashSet<ITileSlot> TileSlots {
			get { return _tileSlots; }
			set { _tileSlots = value; }
		}

		public SpecialTileActivation activatingSpecial;
		public HashSet<TileSlot> adjacentMatchSlots = new HashSet<TileSlot>();

		/// <summary>
		/// The special tile this match makes, at specialSlot; None for a plain match of three.
		/// </summary>
		public SpecialTileType specialToCreate;
		public TileSlot specialSlot;
		public int specialColor;

		public void Reset()
		{
			_tileSlots.Clear();
			adjacentMatchSlots.Clear();
			activatingSpecial = null;
			specialToCreate = SpecialTileType.None;
			specialSlot = null;
			specialColor = 0;
		}

		public void OnReuse()
		{
			Reset();
		}

		public void OnStore()
		{
			Reset();
		}
	}
}
