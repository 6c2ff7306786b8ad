using System.Collections.Generic;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
	/// <summary>
	/// The effect of two specials swapped together, on the two swapped slots:
	/// two line blasters clear a cross; a line and a cross blaster three rows (or columns) and a
	/// column (or row); two cross blasters three rows and three columns; a type destroyer and a
	/// coloured tile every tile of that colour; a type destroyer and a blaster turn every tile of the
	/// blaster's colour into that blaster; two type destroyers clear the board.
	/// </summary>
	public class SpecialSwap : ISpecialSwap
	{
		private readonly SpecialSwapType _type;

		public SpecialSwap(SpecialSwapType type)
		{
			_type = type;
		}

		public SpecialSwapType Type()
		{
			return _type;
		}

		public MatchedTiles Apply(AppBoardController boardController)
		{
			TileSlot slot1 = boardController.levelState.slot1Swapped;
			TileSlot slot2 = boardController.levelState.slot2Swapped;
			AppPuzzleBoard board = boardController.Board;
			MatchedTiles matchedTiles = MatchedTiles.Registry.Fetch();
			matchedTiles.TileSlots.Add(slot1);
			matchedTiles.TileSlots.Add(slot2);
			HashSet<int> rows = new HashSet<int>();
			HashSet<int> columns = new HashSet<int>();

			switch (_type) {
			case SpecialSwapType.TwoLineBlasters:
				rows.Add(slot2.Y);
				columns.Add(slot2.X);
				break;
			case SpecialSwapType.RowBlasterPlusCrossBlaster:
				AddRange(rows, slot2.Y);
				columns.Add(slot2.X);
				break;
			case SpecialSwapType.ColumnBlasterPlusCrossBlaster:
				rows.Add(slot2.Y);
				AddRange(columns, slot2.X);
				break;
			case SpecialSwapType.TwoCrossBlasters:
				AddRange(rows, slot2.Y);
				AddRange(columns, slot2.X);
				break;
			case SpecialSwapType.TypeDestroyer:
			case SpecialSwapType.LineBlasterPlusTypeDestroyer:
			case SpecialSwapType.CrossBlasterPlusTypeDestroyer: {
				TileSlot destroyer = slot1.SpecialTypeOfTile() == SpecialTileType.TypeDestroyer ? slot1 : slot2;
				TileSlot partner = destroyer == slot1 ? slot2 : slot1;
				SpecialTileType turnInto = _type == SpecialSwapType.TypeDestroyer ? SpecialTileType.None : partner.SpecialTypeOfTile();
				foreach (TileSlot slot in boardController.SlotsReachedBySpecial(destroyer, SpecialTileType.TypeDestroyer, partner.TileObject.TileColor)) {
					matchedTiles.TileSlots.Add(slot);
					boardController.levelState.boardAnimations.Add(BoardAnimationSpecialSwapTypeDestroyer.MakeObject(destroyer.transform.position, slot, turnInto));
				}
				break;
			}
			case SpecialSwapType.TwoTypeDestroyers:
				foreach (ITileSlot slot in board.BoardSlots) {
					matchedTiles.TileSlots.Add(slot);
				}
				break;
			}

			foreach (int row in rows) {
				matchedTiles.TileSlots.UnionWith(board.SlotsInRow(row));
			}
			foreach (int column in columns) {
				matchedTiles.TileSlots.UnionWith(board.SlotsInColumn(column));
			}
			matchedTiles.activatingSpecial = new SpecialTileActivation {
				removalDelay = BoardAnimationSpecialSwapTypeDestroyer.animationDuration,
				origin = slot2,
				affectedRows = rows,
				affectedColumns = columns
			};
			ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.Special);
			return matchedTiles;
		}

		private static void AddRange(HashSet<int> lines, int centre)
		{
			lines.Add(centre - 1);
			lines.Add(centre);
			lines.Add(centre + 1);
		}
	}
}
