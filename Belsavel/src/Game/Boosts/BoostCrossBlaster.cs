/*
 * Targeted boost that clears the whole row and column through the chosen slot.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Puzzle;

namespace Belsavel.Game.Boosts
{
	public class BoostCrossBlaster : IBoost
	{
		private AppItemMessage _item;
		public AppItemMessage Item { 
			get {
				return _item;
			}
			set {
				_item = value;
			}
		}

		public string BoostIconName()
		{
			return "boost_cream.png";
		}

		public UseMethod GetUseMethod()
		{
			return UseMethod.UseMethodClickAndSelectToUse;
		}

		public bool AttemptToUse(TileSlot slot, AppBoardController boardController)
		{
			// A count of zero or less refuses the use before the board is touched.
			if (Singleton<BoostController>.Instance.QuantityOfBoost(this) <= 0) {
				return false;
			}
			
			// The origin slot is in both the row and the column list, and the later UnionWith adds
			// it to TileSlots without a duplicate.
			List<ITileSlot> slotsToRemove = boardController.Board.SlotsInRow(slot.Y);
			slotsToRemove.AddRange(boardController.Board.SlotsInColumn(slot.X));
			
			var affectedRows = new HashSet<int>();
			affectedRows.Add(slot.Y);
			var affectedColumns = new HashSet<int>();
			affectedColumns.Add(slot.X);
			
			// The match is tagged as a CrossBlaster special activation. This makes removal wait
			// for the animation's duration and gives the single affected row and column.
			MatchedTiles matchedTiles = MatchedTiles.Registry.Fetch();
			matchedTiles.TileSlots.Add(slot);
			
			matchedTiles.activatingSpecial = new SpecialTileActivation {
				removalDelay = BoardAnimationBoostCrossBlaster.animationDuration, 
				specialTileType = SpecialTileType.CrossBlaster,
				origin = slot,
				bonusType = BonusType.BonusTypeCrossBlaster,
				affectedRows = affectedRows,
				affectedColumns = affectedColumns
			};
			
			matchedTiles.TileSlots.UnionWith(slotsToRemove);
			
			Singleton<AppGameController>.Instance.AddMatchedTilesToBoardLevelState(matchedTiles);
			
			List<IBoardAnimation> boardAnimations = BoardAnimationBoostCrossBlaster.MakeBoardAnimations(slot);
			boardController.levelState.boardAnimations.Add(boardAnimations);
			
			// One unit is removed only after the match and animations are queued.
			BoostController.Instance.RemoveSingleBoost(this);
			
			ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.Boost);
			Singleton<Belsavel.Audio.AudioController>.Instance.PlaySFX("sfx_boost_crossblaster_activate.wav");
			
			return true;
		}
	}
}
