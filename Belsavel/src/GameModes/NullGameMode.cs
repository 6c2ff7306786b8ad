namespace Belsavel.GameModes
{
    /// <summary>
    /// A game mode that does nothing.
    /// </summary>
    public class NullGameMode : GameMode
    {
        /// <summary>
        /// Parameterless constructor required because GameModeManager builds modes through
        /// Activator.CreateInstance.
        /// </summary>
        public NullGameMode()
        {
        }
    }
}
