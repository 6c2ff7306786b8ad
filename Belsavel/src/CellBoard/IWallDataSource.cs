using Belsavel.Items;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// What a wall block asks of the board before it switches its tile, and the instantiator that
    /// loads the new tile.
    /// </summary>
    public interface IWallDataSource
    {
        bool CanSwitchWallTile(int tileId, int originalTileId);
        ItemInstantiator GetItemInstantiator();
    }
}
