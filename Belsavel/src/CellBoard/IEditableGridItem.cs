namespace Belsavel.CellBoard
{
    /// <summary>
    /// An editable item that takes slots on a grid.
    /// </summary>
    public interface IEditableGridItem : IEditableItem, IGridObject
    {
    }
}
