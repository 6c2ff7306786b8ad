/*
 * Targeted boost that removes the tile in one chosen slot.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Puzzle;

namespace Belsavel.Game.Boosts
{
	public class BoostTileRemover : IBoost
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
			return "boost_scoop.png";
		}

		public UseMethod GetUseMethod()
		{
			return UseMethod.UseMethodClickAndSelectToUse;
		}

		public bool AttemptToUse(TileSlot slot, AppBoardController boardController)
		{
			// Both checks run before any state changes. A refused use leaves the count and board
			// as they were, and BoostController keeps the boost pending.
			if (Singleton<BoostController>.Instance.QuantityOfBoost(this) <= 0) {
				return false;
			}
			
			if (!slot.AffectedByBoost(BonusType.BonusTypeTileRemover)) {
				return false;
			}
			
			// A one-slot match carrying the tile-remover activation, whose removal waits for the
			// remover animation's duration.
			MatchedTiles matchedTiles = MatchedTiles.Registry.Fetch();
			matchedTiles.TileSlots.Add(slot);
			
			matchedTiles.activatingSpecial = new SpecialTileActivation {
				removalDelay = BoardAnimationBoostTileRemover.animationDuration, 
				origin = slot,
				bonusType = BonusType.BonusTypeTileRemover
			};
			
			Singleton<AppGameController>.Instance.AddMatchedTilesToBoardLevelState(matchedTiles);
			
			List<IBoardAnimation> boardAnimations = BoardAnimationBoostTileRemover.MakeBoardAnimations(slot);
			boardController.levelState.boardAnimations.Add(boardAnimations);
			
			// One unit is removed only on a successful use, after the match is queued.
			BoostController.Instance.RemoveSingleBoost(this);
			
			ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.Boost);
			Singleton<Belsavel.Audio.AudioController>.Instance.PlaySFX("sfx_boost_tileremover_activate.wav");
			
			return true;
		}
	}
}
