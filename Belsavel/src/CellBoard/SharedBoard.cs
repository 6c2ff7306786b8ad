/*
 * Board specialised to ICellMessage cells, adding no members of its own.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Items;

namespace Belsavel.CellBoard
{
    public class SharedBoard : Board<ICellMessage, SharedBoard>
    {
    }
}
