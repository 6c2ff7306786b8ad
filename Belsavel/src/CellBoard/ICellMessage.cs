namespace Belsavel.CellBoard
{
    /// <summary>
    /// Wraps the base cell message, so a game can keep its own cell message type on the board.
    /// </summary>
    public interface ICellMessage
    {
        CellMessage BaseCell { get; }
    }
}
