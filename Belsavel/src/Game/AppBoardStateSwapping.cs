/*
 * Carries out a player's swap of two tiles in phases kept in _swapState and advanced on each
 * animator update. On entry it takes both slots from the level state, exchanges their tiles and
 * waits until both are idle. It then accepts the swap as a special swap or as a legal match and
 * hands the slots back to the level state for the next state. Otherwise it exchanges the tiles
 * again and returns to idle with the invalid sound once they settle. In free-move mode the swap
 * goes straight to idle with no check.
 */
using S8Puzzle = Belsavel.Puzzle;
using UnityEngine;
using UnityEngine.Events;
using Belsavel.Core;
using Belsavel.Puzzle;
using Belsavel.Core.Protobuf;
using Belsavel.Audio;

namespace Belsavel.Game
{
    public class AppBoardStateSwapping : AppBoardStateBehaviour
    {
        public const string SFX_VALID_SWAP = "sfx_swap_valid.wav";
        public const string SFX_INVALID_SWAP = "sfx_swap_invalid.wav";

        private enum SwapState
        {
            Idle,
            SwappingTo,
            CheckingSwap,
            SwappingBack
        }
        
        public static readonly string stateName = "Swapping";
        public static readonly string autoPlayStateTrigger = "AutoPlaySwapping";
        
        /// <summary>
        /// Idle is the value outside the sequence; OnStateUpdate does nothing in it.
        /// </summary>
        private SwapState _swapState;
        
        [SerializeField]
        private TileSlot _tileSlot1;
        [SerializeField]
        private TileSlot _tileSlot2;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _tileSlot1 = AppBoardControllerObject.levelState.slot1Swapped;
            _tileSlot2 = AppBoardControllerObject.levelState.slot2Swapped;
            
            SwapTiles();
            
            // The level state's swapped slots stay cleared while the swap is checked and are set
            // again only if it is accepted.
            AppBoardControllerObject.ClearSwappedSlots();
            
            _swapState = SwapState.SwappingTo;
        }
        
        /// <summary>
        /// Exchanges the slot assignments of the two tiles and marks both Swapping; a second call
        /// undoes the swap. Both slots must hold a tile.
        /// </summary>
        void SwapTiles()
        {
            var tile1 = _tileSlot1.TileObject;
            var tile2 = _tileSlot2.TileObject;
            
            tile1.AssignSlot(_tileSlot2);
            tile2.AssignSlot(_tileSlot1);

            tile1.TileState = Tile.State.Swapping;
            tile2.TileState = Tile.State.Swapping;
        }
        
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            switch(_swapState)
            {
                case SwapState.SwappingTo:
                    // The tiles return to Idle outside this class; until both do, this check
                    // repeats on each update.
                    if(_tileSlot1.TileObject.TileState == Tile.State.Idle && _tileSlot2.TileObject.TileState == Tile.State.Idle)
                    {
                        _swapState = SwapState.CheckingSwap;
                    }
                break;
                
                case SwapState.CheckingSwap:
                    bool skipAnimations = false;

                    // skipAnimations is a local set to false, so only freeMove leads here: the
                    // tiles stay swapped with no match check and no move counted.
                    if(AppBoardControllerObject.freeMove || skipAnimations)
                    {
                        _swapState = SwapState.Idle;
						StateMachineUtils.TransitionToState(animator, AppBoardStateIdle.stateName);
                    }
                    else
                    {
                        string statetoTransition = null;
                        
                        // A special pairing is tested before ordinary matching. If the factory
                        // returns null, statetoTransition stays null and the tiles are swapped
                        // back.
                        var slot1CreatedSpecial = _tileSlot1.SwapSpecialEffectWithSlot(_tileSlot2);
                        
                        if(slot1CreatedSpecial != SpecialSwapType.None)
                        {
                            var specialSwap = SpecialSwapFactory.MakeSpecialSwap(slot1CreatedSpecial);
                            
                            if (specialSwap != null)
                            {
                                AppBoardControllerObject.levelState.specialSwap = specialSwap;
                                statetoTransition = AppBoardStateSpecialSwap.stateName;
                            }
                        }
                        else if (CheckLegalSwap(_tileSlot1, _tileSlot2))
                        {
                            // Only the legal-match branch calls UpdateGameWithMoveMade and plays
                            // the valid sound here.
                            AppBoardControllerObject.UpdateGameWithMoveMade();

                            statetoTransition = AppBoardStateMatching.stateName;
                            Singleton<AudioController>.Instance.PlaySFX(SFX_VALID_SWAP);
                        }

                        if (statetoTransition != null)
                        {
                            _swapState = SwapState.Idle;
                            AppBoardControllerObject.SetSwappedSlots(_tileSlot1, _tileSlot2);
							// disable suggested match because player should only be getting suggestions if they're idling
							AppBoardControllerObject.levelState.suggestedMatch = null;
                            StateMachineUtils.TransitionToState(animator, statetoTransition);
                        }
                        else
                        {
                            // Swapping again returns each tile to its own slot; the invalid sound
                            // waits until both have settled.
                            SwapTiles();
                            _swapState = SwapState.SwappingBack;
                        }
                    }
                break;
                
                case SwapState.SwappingBack:
                    if(_tileSlot1.TileObject.TileState == Tile.State.Idle && _tileSlot2.TileObject.TileState == Tile.State.Idle)
                    {
                        _swapState = SwapState.Idle;
                        
                        Singleton<AudioController>.Instance.PlaySFX(SFX_INVALID_SWAP);
                        
                        StateMachineUtils.TransitionToState(animator, AppBoardStateIdle.stateName);
                    }
                break;
            }
        }

        /// <summary>
        /// Runs on every exit, accepted or not, so the tutorial is told after each swap attempt.
        /// </summary>
        public override void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            TutorialAction.OnSwapMade();
            
            _tileSlot1 = null;
            _tileSlot2 = null;
        }
        
        /// <summary>
        /// A swap is legal when a run of at least three is found around slot1 or, failing that,
        /// around slot2; the same MatchedTiles object is passed to both searches.
        /// </summary>
        bool CheckLegalSwap(TileSlot slot1, TileSlot slot2)
        {
            // Found a valid match? Then that swap is valid!

            MatchedTiles matchedTiles = MatchedTiles.Registry.Fetch();

            Board.MatchFinder.FindMatchForTileSlot(slot1, matchedTiles);
            
            if(matchedTiles.TileSlots.Count >= 3)
            {
                return true;
            }
            
            Board.MatchFinder.FindMatchForTileSlot(slot2, matchedTiles);
            
            if(matchedTiles.TileSlots.Count >= 3)
            {
                return true;
            }
            
            return false;
        }
    }
}
