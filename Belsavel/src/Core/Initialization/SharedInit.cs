using System;

namespace Belsavel.Core.Initialization
{
    /// <summary>
    /// Start-up milestones shared by every part of the app.
    /// </summary>
    public static class SharedInit
    {
        /// <summary>
        /// Raised once the start-up is done and the player is taken into the game.
        /// </summary>
        public static event Action OnAdvancedToGame = delegate { };

        public static void AdvanceToGame()
        {
            OnAdvancedToGame();
        }
    }
}
