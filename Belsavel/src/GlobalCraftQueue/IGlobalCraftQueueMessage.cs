/*
 * Craft state for global queues, plus a message wrapper that prices unlocking a slot by index.
 */
using Belsavel.Core.Protobuf;
using Belsavel.Crafting;

namespace Belsavel.GlobalCraftQueue
{
    public enum UserGlobalCraftState
    {
        None,
        Fertilized,
        /// <summary>
        /// This aliases Fertilized, so both names hold 1 and compare equal.
        /// </summary>
        Complete = Fertilized
    }

    public interface IGlobalCraftQueueMessage
    {
        GlobalCraftQueueMessage BaseGlobalCraftQueue { get; }

        int UnlockSlotFavorCost(int slotIndex);
    }
}
