/*
 * Targeted boost that marks same-colour tiles across the board for removal, then marks neighbours
 * affected by those removals. Same-colour tiles whose primary property is Breakable or Pinata are
 * left out. So are tiles with no property the type destroyer affects. Each included tile gets its
 * own animation starting from the chosen slot.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Puzzle;

namespace Belsavel.Game.Boosts
{
	public class BoostTypeDestroyer : IBoost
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
			return "boost_rainbow.png";
		}

		public UseMethod GetUseMethod()
		{
			return UseMethod.UseMethodClickAndSelectToUse;
		}

		public bool AttemptToUse(TileSlot slot = null, AppBoardController boardController = null)
		{
			if (Singleton<BoostController>.Instance.QuantityOfBoost(this) <= 0) {
				return false;
			}
			
			// Validation happens before anything is queued, so a refusal leaves the board and the
			// count unchanged.
			if (!slot.AffectedByBoost(BonusType.BonusTypeTypeDestroyer)) {
				return false;
			}
			
			MatchedTiles matchedTiles = MatchedTiles.Registry.Fetch();
			matchedTiles.TileSlots.Add(slot);
			
			var slotEnumerator = boardController.Board.SlotWithTileEnumerator<TileSlot>();
			while (slotEnumerator.MoveNext()) {
				TileSlot tileSlot = slotEnumerator.Current;
				if (tileSlot.TileObject.TileColor == slot.TileObject.TileColor) {
					switch (tileSlot.TileObject.PrimaryProperty.PropertyType()) {
					case TilePrimaryPropertyType.Breakable:
					case TilePrimaryPropertyType.Pinata:
						break;
					default:
						AffectedProperties propertiesAffectedBySpecialTileType = tileSlot.PropertiesAffectedBySpecialTileType(SpecialTileType.TypeDestroyer);
						if (!propertiesAffectedBySpecialTileType.Empty()) {
							matchedTiles.TileSlots.Add(tileSlot);
							var boardAnimation = BoardAnimationSpecialSwapTypeDestroyer.MakeObject(slot.transform.position, tileSlot, SpecialTileType.None);
							boardController.levelState.boardAnimations.Add(boardAnimation);
						}
						break;
					}
				}
			}
			
			// The activation is set after the loop and carries only the delay and origin, with no
			// bonus type.
			matchedTiles.activatingSpecial = new SpecialTileActivation {
				removalDelay = BoardAnimationSpecialSwapTypeDestroyer.animationDuration, 
				origin = slot,
			};
			
			// First collects the neighbours that ordinary matches through each removed slot would
			// already affect, so the loop below does not add them again.
			HashSet<TileSlot> adjacentMatchSlots = new HashSet<TileSlot>();
			MatchedTiles possibleMatchedTiles = MatchedTiles.Registry.Fetch();
			foreach (TileSlot matchSlot in matchedTiles.TileSlots) {
				boardController.Board.MatchFinder.FindMatchForTileSlot(matchSlot, possibleMatchedTiles);
				foreach (TileSlot adjancentSlot in possibleMatchedTiles.adjacentMatchSlots) {
					adjacentMatchSlots.Add(adjancentSlot);
				}
			}
			
			// A neighbour is added only if it is not already handled and not itself removed. It
			// must also be reachable by the removed tile's adjacent effect and open to adjacent
			// matches.
			foreach (TileSlot tileSlot in matchedTiles.TileSlots) {
				for (int i = 0; i < tileSlot.Neighbors.Count; ++i) {
					TileSlot neighbor = (TileSlot) tileSlot.Neighbors[i];
					
					if (adjacentMatchSlots.Contains(neighbor)) {
						continue;
					}
					if (matchedTiles.TileSlots.Contains(neighbor)) {
						continue;
					}
					if (!tileSlot.AffectsAdjacentMatch(neighbor)) {
						continue;
					}
					if (neighbor.AffectedByAdjacentMatch()) {
						matchedTiles.adjacentMatchSlots.Add(neighbor);
					}
				}
			}
			
			Singleton<AppGameController>.Instance.AddMatchedTilesToBoardLevelState(matchedTiles);
			
			BoostController.Instance.RemoveSingleBoost(this);
			
			ScoreCalculator.TriggerScoreUpdatedForType(ScoreCalculator.ScoreType.Boost);
			Singleton<Belsavel.Audio.AudioController>.Instance.PlaySFX("sfx_boost_typedestroyer_activate.wav");

			return true;
		}
	}
}
