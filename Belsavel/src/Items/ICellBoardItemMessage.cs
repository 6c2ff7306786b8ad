/*
 * A cell board item message with its CellBoardItemMessage and an unlocked flag.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
    public interface ICellBoardItemMessage : IItemMessage
    {
        CellBoardItemMessage CellBoardItem { get; }

        bool IsUnlocked { get; }
    }
}
