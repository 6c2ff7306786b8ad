/*
 * Handles the board's splitting step. Each splitter whose IsSplitting is true gets a one-slot
 * group in the level's matched tiles and is marked for removal. While at least two targets remain,
 * a splitter with more than one hitpoint throws two pieces, and each piece becomes a splitter one
 * hitpoint weaker. Targets come from every slot a splitter may target, shuffled and then sorted so
 * ordinary tiles come before special tiles and empty slots. Each throw is a jump added to the
 * level's board animations, whose callbacks destroy the destination's tile and install the new
 * splitter.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using S8Puzzle = Belsavel.Puzzle;
using Belsavel.Core;
using Belsavel.Puzzle;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    public class AppBoardStateSplitting : AppBoardStateBehaviour
    {
        public static readonly string stateName = "Splitting";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // ScatterSplitters returns true whenever at least one splitter is splitting, even if
            // no piece was thrown; only with none does the board go straight to falling.
            bool anySplittersActive = ScatterSplitters();
            if(anySplittersActive)
            {
                StateMachineUtils.TransitionToState(animator, AppBoardStateRemoving.stateName);   
            }
            else
            {
                StateMachineUtils.TransitionToState(animator, AppBoardStateFalling.stateName);
            }
     	}

        /// <summary>
        /// Uses SlotEnumerator rather than SlotWithTileEnumerator, and the comparer below handles
        /// slots whose TileObject is null, so targets need not hold a tile.
        /// </summary>
        private List<TileSlot> GetReplaceableTileSlotsBySplitter()
        {
            var enumerator = boardController.Board.SlotEnumerator<TileSlot>();

            var replaceableSlots = new List<TileSlot>();
            
            while (enumerator.MoveNext())
            {
                var currSlot = enumerator.Current;
                
                if (currSlot.CanBeTargetedBySplitter())
                {
                    replaceableSlots.Add(currSlot);
                }
            }
            
            return replaceableSlots;
        }

        /// <summary>
        /// Gives the tile a fresh splitter primary property built from a message carrying
        /// splitterHP; the tile object itself stays in its slot.
        /// </summary>
        private void ReplaceTileWithSplitter(Tile tileToReplace, int splitterHP)
        {            
            TilePrimaryPropertySplitterMessage splitterInfo = new TilePrimaryPropertySplitterMessage();
            splitterInfo.hitpoints = splitterHP;
            ITilePrimaryProperty primaryProperty = new TilePrimaryPropertySplitter();
            primaryProperty.SetupWithMessage(splitterInfo);
            tileToReplace.PrimaryProperty = primaryProperty;
        }
        
        /// <summary>
        /// Keeps tiles whose primary property is a splitter and whose IsSplitting is true; the type
        /// is checked first so PrimaryPropertyForType is only asked for a splitter.
        /// </summary>
        private List<TileSlot> GetSplittingTileSlots()
        {
            var splittingTileSlots = new List<TileSlot>();
            
            var enumerator = boardController.Board.SlotWithTileEnumerator<TileSlot>();
            while (enumerator.MoveNext())
            {
                TileSlot currSlot = enumerator.Current;
                
                if (currSlot.TileObject.PrimaryProperty.PropertyType() != TilePrimaryPropertyType.Splitter)
                    continue;
                
                var splitter = currSlot.TileObject.PrimaryPropertyForType<TilePrimaryPropertySplitter>();

                if(splitter.IsSplitting())
                    splittingTileSlots.Add(currSlot);
            }
            
            return splittingTileSlots;
        }
        
        private bool ScatterSplitters()
        {            
            List<TileSlot> splittingTiles = GetSplittingTileSlots();

            // no splitters activated, early exit
            if (splittingTiles.Count <= 0)
            {
                return false;
            }
            
            List<TileSlot> replaceableTileSlots = GetReplaceableTileSlotsBySplitter();
            // Shuffling before the sort randomises which slot is picked among slots of equal
            // priority. The sort is ascending, so ordinary tiles (0) come first, then specials
            // (1), then empty or None slots (2).
            replaceableTileSlots.Shuffle();
            replaceableTileSlots.Sort(new SplitterPriorityTargetComparer());
			
            
            // Index of the next unused target, shared by all splitters, so no slot receives two
            // pieces in one pass.
            int replaceableTargetCount = 0;
            foreach (var splittingTile in splittingTiles)
            {
                MatchedTiles matchedTiles = MatchedTiles.Registry.Fetch();
                matchedTiles.TileSlots.Add(splittingTile);
                AppBoardControllerObject.levelState.matchedTiles.Add(matchedTiles);

                TilePrimaryPropertySplitter splitter = splittingTile.TileObject.PrimaryPropertyForType<TilePrimaryPropertySplitter>();
				
                // destroy activated splitter
                splitter.MarkForRemoval();
                
                // Example with five targets and splitters above 1 hitpoint: the first takes slots
                // 0 and 1, the second sees 5 - 2 = 3 left and takes 2 and 3, and a third sees 1
                // left and stays at 1 hitpoint, with collectionAmount set to its PotentialPieces
                // if it was still zero.
                if((replaceableTileSlots.Count - replaceableTargetCount) < 2)
                {
                    // there aren't enough slots left to activate all pieces, so we'll keep the splitter around, at 1 hp, for if a piece gets used
                    if(splitter.collectionAmount == 0)
                    {
                        splitter.collectionAmount = splitter.PotentialPieces;
                    }
                    
                    splitter.message.hitpoints = 1;
                }
                else if(splitter.message.hitpoints > 1)
                {
                    // A splitter already at 1 hitpoint throws nothing even when targets remain.
                    // The branch above has already ensured at least two targets are left when this
                    // loop runs.
                    for(int i = 0; i < 2 && replaceableTargetCount < replaceableTileSlots.Count; i++)
                    {
                        var tileSlot = replaceableTileSlots[replaceableTargetCount];
                        replaceableTargetCount++;

                        ApplyAnimation(splittingTile, splitter, tileSlot);
                    }
                }
            }
            
            return true; // Continue splitters
        }

        /// <summary>
        /// Plays SPLITTER_POP on the splitting slot and queues a jump to the destination, drawn
        /// with the material for the child size (hitpoints - 1). The argument that Spread fills
        /// with JUMP_HEIGHT is distance / 10 here, so a target 15 units away gives 1.5. One
        /// callback destroys the destination's tile and the other installs the new splitter.
        /// </summary>
        private void ApplyAnimation(TileSlot splittingSlot, TilePrimaryPropertySplitter splitter, TileSlot destinationSlot)
        {
            PrefabLoader.InstantiateOnObject(splittingSlot.gameObject, AssetRegistry.Instance.GetAssetName("SPLITTER_POP"), null);
            
            BoardAnimationJump jumpped = BoardAnimationJump.MakeObject(splittingSlot.gameObject.transform.position, destinationSlot, TilePrimaryPropertySplitter.GetMaterialForSize(splitter.message.hitpoints - 1), true, false, Vector3.Distance(splittingSlot.gameObject.transform.position, destinationSlot.transform.position) / 10, (gameObject) =>
            {
                destinationSlot.DestroyTile(0, true, false, AppBoardControllerObject);
            }, (gameObject) =>
            {
                MakeSplittingHappen(splitter, destinationSlot);
            });
            
            ((boardController as AppBoardController).levelState.boardAnimations).Add(jumpped);
        }
        
        /// <summary>
        /// If the destination is empty, a falling tile is made for it at the slot's world position
        /// so ReplaceTileWithSplitter has a tile to change. The child gets the parent's hitpoints
        /// minus one, read when the callback runs: a 3-hitpoint splitter leaves two 2-hitpoint
        /// ones.
        /// </summary>
        private void MakeSplittingHappen(TilePrimaryPropertySplitter splitter, TileSlot destinationSlot)
        {
            if (destinationSlot.TileObject == null)
            {
                var destinationMessage = new AppTileMessage();
                destinationMessage.primary.SetProperty(TilePrimaryPropertyType.Splitter, new TilePrimaryPropertySplitterMessage());
                AppBoardControllerObject.Board.TileFactory.MakeFallingTileForSlot(destinationMessage, destinationSlot, AppBoardControllerObject.Board.WorldPositionFromGamePosition(destinationSlot.X, destinationSlot.Y), AppBoardControllerObject.Board);
            }
            
            ReplaceTileWithSplitter(destinationSlot.TileObject, splitter.message.hitpoints - 1); // Spawn a smaller splitter in place of the replaced tile
        }
		/// <summary>
		/// Scores a target 0 if it holds a tile whose property is neither None nor Special, 1 for
		/// Special, and 2 for None or an empty slot.
		/// </summary>
		private class SplitterPriorityTargetComparer : IComparer<TileSlot>
		{
			private int getPriority(TileSlot slot)
			{
				TilePrimaryPropertyType propertyType = slot.TileObject != null ? slot.TileObject.PrimaryProperty.PropertyType() : TilePrimaryPropertyType.None;
				
				switch (propertyType) 
				{
				case TilePrimaryPropertyType.None:
					return 2;
				
				case TilePrimaryPropertyType.Special:
					return 1;
					
				default:
					return 0;
				}
			}

			public int Compare(TileSlot slotA, TileSlot slotB)
			{
				int priorityA = getPriority(slotA);
				int priorityB = getPriority(slotB);

				// Priorities lie in 0..2, so the difference cannot overflow; a negative result
				// puts slotA first.
				return priorityA - priorityB;
			}
		}
	}
}
