/*
 * Runs the spread step once per entry. Unless a spreadable was removed this turn, it collects each
 * pair of an unchained spreadable and a neighbour it can spread to, picks one pair at random and
 * animates a jump into that neighbour. On landing, the neighbour's tile is destroyed and replaced
 * by a spreadable, the recipe count rises by one and the camera shakes. The state then waits until
 * the level's board animations stop and moves to the end-game bonus state.
 */
using UnityEngine;
using S8Puzzle = Belsavel.Puzzle;

namespace Belsavel.Game
{
    public class AppBoardStateSpread : AppBoardStateBehaviour
    {
        public static readonly string stateName = "Spread";

        const float JUMP_HEIGHT = 0.8f;
        const float SHAKE_DURATION = 0.2f;
        const float SHAKE_MAGNITUDE = 0.4f;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            AttemptToAddSpreadable();

            // Calling OnStateUpdate here lets the state leave in the same frame when no animation
            // is running.
            OnStateUpdate(animator, stateInfo, layerIndex);
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(AppBoardControllerObject.levelState.boardAnimations.Animating())
            {
                return;
            }

            StateMachineUtils.TransitionToState(animator, AppBoardStateEndGameBonus.stateName);
        }

        /// <summary>
        /// Both collections are reused and cleared at the start of each GetSpreadableTileSlots
        /// call, so the list it returns is this field and holds only until the next call.
        /// </summary>
        System.Collections.Generic.List<SpreadFromTo> _slotsSpreadFromTo = new System.Collections.Generic.List<SpreadFromTo>();
        System.Collections.Generic.HashSet<S8Puzzle.ITileSlot> _visitedSlots = new System.Collections.Generic.HashSet<S8Puzzle.ITileSlot>();

        System.Collections.Generic.List<SpreadFromTo> GetSpreadableTileSlots()
        {
            _slotsSpreadFromTo.Clear();
            _visitedSlots.Clear();
            
            var enumerator = boardController.Board.SlotWithTileEnumerator<TileSlot>();
            
            while (enumerator.MoveNext())
            {
                TileSlot currSlot = enumerator.Current;
                
                if (currSlot.TileObject.PrimaryProperty.PropertyType() != TilePrimaryPropertyType.Spreadable)
                    continue;
                
                // A spreadable in a slot with a Chain property does not spread.
                if (currSlot.properties.ContainsKey(TileSlotPropertyType.Chain))
                    continue;
                
                var spreadable = currSlot.TileObject.PrimaryPropertyForType<TilePrimaryPropertySpreadable>();
                
                for(int i = 0; i < currSlot.Neighbors.Count; i++)
                {
                    var neighbor = (TileSlot)currSlot.Neighbors[i];
                    
                    if (!spreadable.CanSpreadFromTo(currSlot, neighbor))
                        continue;
                    
                    // A neighbour already claimed by an earlier spreadable is not added again, so
                    // each target appears in one pair and has one chance in the random pick.
                    if(_visitedSlots.Contains(neighbor))
                        continue;

                    _slotsSpreadFromTo.Add(new SpreadFromTo(currSlot, neighbor));
                    _visitedSlots.Add(neighbor);
                }
            }
            
            return _slotsSpreadFromTo;
        }

        void AttemptToAddSpreadable()
        {
            var levelState = AppBoardControllerObject.levelState;
            
            // Don't want a spell to undo and have a spreadable spread right after. Instead, I'll make this delay for one move on a spell being used.
            if(levelState.removedSpreadableThisTurn)
            {
                // The flag is cleared here, so only one spread is skipped.
                levelState.removedSpreadableThisTurn = false;
                return;
            }

            var slotsSpreadFromTo = GetSpreadableTileSlots();
            
            if(slotsSpreadFromTo.Count > 0)
            {
                // Random.Range with ints excludes the upper bound, giving 0..Count-1; at most one
                // spread happens per entry.
                int randomIndex = UnityEngine.Random.Range(0, slotsSpreadFromTo.Count);
                var from_to = slotsSpreadFromTo[randomIndex];
                
                ApplyAnimation(from_to.from, from_to.to);
            }
        }

        void ApplyAnimation(TileSlot spreadingSlot, TileSlot destinationSlot)
        {
            // The first callback is null, so the destination's tile is only destroyed inside
            // MakeSpreadingHappen, which runs with the shake from the second callback.
            BoardAnimationJump jumpped = BoardAnimationJump.MakeObject(spreadingSlot.gameObject.transform.position, destinationSlot, "spreadable_material", false, false, JUMP_HEIGHT, null, (gameObject) =>
            {
                MakeSpreadingHappen(destinationSlot);
                ShakeBoard();
            });

            AppBoardControllerObject.levelState.boardAnimations.Add(jumpped);
        }
                
        void MakeSpreadingHappen(TileSlot destinationSlot)
        {
            destinationSlot.DestroyTile(0, true, false, AppBoardControllerObject);

            // If the slot is empty after DestroyTile, a falling tile is made for it from a message
            // with a splitter property; ReplaceTileWithSpreadable then overwrites that property
            // with a spreadable.
            if (destinationSlot.TileObject == null)
            {
                var destinationMessage = new AppTileMessage();
                destinationMessage.primary.SetProperty(TilePrimaryPropertyType.Splitter, new TilePrimaryPropertySplitterMessage());
                AppBoardControllerObject.Board.TileFactory.MakeFallingTileForSlot(destinationMessage, destinationSlot, AppBoardControllerObject.Board.WorldPositionFromGamePosition(destinationSlot.X, destinationSlot.Y), AppBoardControllerObject.Board);
            }
            
            ReplaceTileWithSpreadable(destinationSlot.TileObject);         
        }

        void ShakeBoard()
        {
            // The shake is added to boardAnimations, so OnStateUpdate also waits for its
            // SHAKE_DURATION before leaving.
            var shake = BoardAnimationShake.MakeObject(Camera.main.gameObject, SHAKE_DURATION, SHAKE_MAGNITUDE);
            AppBoardControllerObject.levelState.boardAnimations.Add(shake);
        }
        
        void ReplaceTileWithSpreadable(Tile tileToReplace)
        {
            TilePrimaryPropertySpreadableMessage spreadableInfo = new TilePrimaryPropertySpreadableMessage();
            
            ITilePrimaryProperty primaryProperty = new TilePrimaryPropertySpreadable();
            primaryProperty.SetupWithMessage(spreadableInfo);
            tileToReplace.PrimaryProperty = primaryProperty;

            // Each new spreadable adds one to its recipe amount.
            AppBoardControllerObject.AddToRecipe(primaryProperty.RecipeAmountMessage, 1);
        }
        
        struct SpreadFromTo
        {
            public TileSlot from;
            public TileSlot to;
            
            public SpreadFromTo(TileSlot from_, TileSlot to_)
            {
                this.from = from_;
                this.to = to_;
            }
        }
    }
}
