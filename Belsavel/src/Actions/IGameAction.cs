namespace Belsavel.Actions
{
    /// <summary>
    /// Something done to the game scene that can be stopped while it runs and undone afterwards.
    /// </summary>
    public interface IGameAction
    {
        void Execute();
        void Stop();
        void Undo();
    }
}
