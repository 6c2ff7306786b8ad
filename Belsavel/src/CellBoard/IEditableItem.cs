using UnityEngine;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// An item the player can edit on the board: move, rotate, store, sell, place or cancel.
    /// The bool methods return whether the action was done.
    /// </summary>
    public interface IEditableItem
    {
        int ItemId { get; }
        Transform ObjectTransform { get; }

        bool CanRotateEditableItem();
        void RotateEditableItem();

        bool CanStoreEditableItem();
        bool StoreEditableItem();

        bool CanSellEditableItem();
        void SellEditableItem();

        void RemoveItem();
        bool IsPlacedInWorld();
        bool AddItem();
        bool CommitPosition();
        bool IsItemPlacementValid();
    }
}
