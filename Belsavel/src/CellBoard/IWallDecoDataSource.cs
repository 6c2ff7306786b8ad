using UnityEngine;
using Belsavel.Core;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Wall look-ups for wall decorations: the wall at a grid position, the wall nearest to a
    /// dragged position, and whether a decoration may stand where it is.
    /// </summary>
    public interface IWallDecoDataSource
    {
        WallBlock GetWallWithCoordinates(Vector3 pos, Quaternion rotation);
        WallBlock GetWallWithCoordinates(IntVector2 gridPosition, Quaternion rotation);
        WallBlock GetProjectedWallWithCoordinates(Vector3 pos, Quaternion rotation);
        bool IsWallDecoPlacementValid(IGridObject gridObject);
    }
}
