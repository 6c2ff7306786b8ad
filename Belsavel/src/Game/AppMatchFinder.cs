using System.Collections.Generic;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// Finds lines of three or more matching tiles through a slot, across and down. A line of five
	/// makes a type destroyer, two crossing lines a cross blaster, a line of four a blaster that
	/// clears across its line; the neighbours a match touches are collected as adjacent slots.
	/// </summary>
	public class AppMatchFinder : IMatchFinder
	{
		private readonly AppPuzzleBoard _board;

		// A swap being tried out: while set, the two slots' tiles count as exchanged.
		private TileSlot _trialA;
		private TileSlot _trialB;

		public AppMatchFinder(AppPuzzleBoard board)
		{
			_board = board;
		}

		private Tile TileAt(TileSlot slot)
		{
			if (slot == null) {
				return null;
			}
			if (slot == _trialA) {
				return _trialB.TileObject;
			}
			if (slot == _trialB) {
				return _trialA.TileObject;
			}
			return slot.TileObject;
		}

		private List<TileSlot> Line(TileSlot slot, int dx, int dy)
		{
			List<TileSlot> line = new List<TileSlot>();
			line.Add(slot);
			Tile tile = TileAt(slot);
			if (tile == null || tile.TileState == Tile.State.Removing) {
				return line;
			}
			for (int direction = -1; direction <= 1; direction += 2) {
				for (int i = 1; ; i++) {
					TileSlot other = _board.SlotAtPosition<TileSlot>(slot.X + dx * i * direction, slot.Y + dy * i * direction);
					Tile otherTile = TileAt(other);
					if (otherTile == null || !tile.CanMatchWith(otherTile)) {
						break;
					}
					line.Add(other);
				}
			}
			return line;
		}

		public void FindMatchForTileSlot(ITileSlot tileSlot, IMatchedTiles matchedTiles)
		{
			TileSlot slot = (TileSlot)tileSlot;
			MatchedTiles matched = (MatchedTiles)matchedTiles;
			List<TileSlot> row = Line(slot, 1, 0);
			List<TileSlot> column = Line(slot, 0, 1);
			bool rowMatch = row.Count >= 3;
			bool columnMatch = column.Count >= 3;
			if (!rowMatch && !columnMatch) {
				return;
			}
			if (rowMatch) {
				matched.TileSlots.UnionWith(row);
			}
			if (columnMatch) {
				matched.TileSlots.UnionWith(column);
			}

			SpecialTileType special = SpecialTileType.None;
			if (row.Count >= 5 || column.Count >= 5) {
				special = SpecialTileType.TypeDestroyer;
			}
			else if (rowMatch && columnMatch) {
				special = SpecialTileType.CrossBlaster;
			}
			else if (row.Count == 4) {
				special = SpecialTileType.RowBlaster;
			}
			else if (column.Count == 4) {
				special = SpecialTileType.ColumnBlaster;
			}
			if (special > matched.specialToCreate) {
				matched.specialToCreate = special;
				matched.specialSlot = slot;
				matched.specialColor = TileAt(slot).TileColor;
			}

			foreach (ITileSlot matchedSlot in matched.TileSlots) {
				TileSlot from = (TileSlot)matchedSlot;
				foreach (ITileSlot neighborSlot in from.Neighbors) {
					TileSlot neighbor = (TileSlot)neighborSlot;
					if (!matched.TileSlots.Contains(neighbor) && from.AffectsAdjacentMatch(neighbor) && neighbor.AffectedByAdjacentMatch()) {
						matched.adjacentMatchSlots.Add(neighbor);
					}
				}
			}
		}

		/// <summary>
		/// How many swaps of two neighbouring tiles would make a match.
		/// </summary>
		public int MoveCount()
		{
			int moves = 0;
			foreach (TileSlot slot in _board.BoardSlots) {
				TileSlot right = _board.SlotAtPosition<TileSlot>(slot.X + 1, slot.Y);
				TileSlot down = _board.SlotAtPosition<TileSlot>(slot.X, slot.Y + 1);
				if (SwapMatches(slot, right)) {
					moves++;
				}
				if (SwapMatches(slot, down)) {
					moves++;
				}
			}
			return moves;
		}

		/// <summary>
		/// How many swaps of this slot's tile with a neighbour's would make a match.
		/// </summary>
		public int CountPotentialMatchesForTileSlot(ITileSlot tileSlot)
		{
			int matches = 0;
			TileSlot slot = (TileSlot)tileSlot;
			foreach (ITileSlot neighbor in slot.Neighbors) {
				if (SwapMatches(slot, (TileSlot)neighbor)) {
					matches++;
				}
			}
			return matches;
		}

		/// <summary>
		/// A swap of two slots that would match, or null when there is none.
		/// </summary>
		public List<TileSlot> FindPotentialMatch()
		{
			foreach (TileSlot slot in _board.BoardSlots) {
				foreach (ITileSlot neighbor in slot.Neighbors) {
					if (SwapMatches(slot, (TileSlot)neighbor)) {
						return new List<TileSlot> { slot, (TileSlot)neighbor };
					}
				}
			}
			return null;
		}

		public bool SwapMatches(TileSlot a, TileSlot b)
		{
			if (a == null || b == null || !_board.IsValidMove(a, b)) {
				return false;
			}
			if (a.SwapSpecialEffectWithSlot(b) != SpecialSwapType.None) {
				return true;
			}
			_trialA = a;
			_trialB = b;
			bool matches = Line(a, 1, 0).Count >= 3 || Line(a, 0, 1).Count >= 3 || Line(b, 1, 0).Count >= 3 || Line(b, 0, 1).Count >= 3;
			_trialA = null;
			_trialB = null;
			return matches;
		}
	}
}
