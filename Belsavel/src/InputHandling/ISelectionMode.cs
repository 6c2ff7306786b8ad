namespace Belsavel.InputHandling
{
    /// <summary>
    /// A mode that takes over taps: while it holds selection off, tap messages are sent with
    /// SelectionMode as their prefix (for example "CellEditModeOnObjectTapEnded").
    /// </summary>
    public interface ISelectionMode
    {
        string SelectionMode { get; }
    }
}
