namespace Belsavel.CellBoard
{
    /// <summary>
    /// The axis a wall runs along.
    /// </summary>
    public enum WallOrientation
    {
        X = 0,
        Y = 1,
    }
}
