using System.Collections.Generic;
using Belsavel.Puzzle;

namespace Belsavel.Game
{
    /// <summary>
    /// This interface links recipes to "wincondition", e.g: progressing unique tileslots
    /// </summary>
    public interface IAppWinCondition : IWinCondition
    {
        /// <summary>
        /// Each recipe amount is a goal; the win condition tracks how much of it is still required.
        /// </summary>
        ICollection<RecipeAmountMessage> RecipeAmounts { get; }
        
        int QuantityForRecipeAmountMessage(RecipeAmountMessage recipeAmountMessage);

        /// <summary>
        /// Generic way of updating a progression of goals
        /// </summary>
        void UpdateForRecipeAmountMessage(RecipeAmountMessage message);
        /// <summary>
        /// The slot overload runs when a match clears a slot; the tile overload runs when a single
        /// tile is removed.
        /// </summary>
        void UpdateProgressWithMatchAtSlot(TileSlot removedTileSlot, AppGameController gameController, AppBoardController boardController, MatchedTiles match);
        void UpdateProgressWithTileRemoval(Tile removedTile, AppGameController gameController, AppBoardController boardController, MatchedTiles match);

        /// <summary>
        /// Checks whether this match alone would finish the goal.
        /// </summary>
        bool CanProgressBeCompleteWithMatch(MatchedTiles match);
        int WinConditionRemaining();
        string GoalProgress();
        /// <summary>
        /// Returns whether the amount was added to that recipe.
        /// </summary>
        bool AddToRecipe(RecipeAmountMessage recipeAmountMessage, int amount);
    }
}
