namespace Belsavel.CellBoard
{
    /// <summary>
    /// A component on a wall decoration that is told when the decoration is put on a wall and
    /// when it is taken off.
    /// </summary>
    public interface IWallDecoration
    {
        void OnParentDecoration(WallBlock wall);
        void OnDeparentDecoration(WallBlock wall);
    }
}
