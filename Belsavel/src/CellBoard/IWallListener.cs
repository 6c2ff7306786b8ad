namespace Belsavel.CellBoard
{
    /// <summary>
    /// Receives wall changes: a tile replaced by a new block, and decorations put on or taken off
    /// a wall.
    /// </summary>
    public interface IWallListener
    {
        void WallTileSwitched(WallBlock oldBlock, WallBlock newBlock);
        void WallDecoAdded(IEditableGridItem deco);
        void WallDecoRemoved(IEditableGridItem deco);
    }
}
