using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Currency;

namespace Belsavel.GlobalCraftQueue
{
    /// <summary>
    /// Values are object so one dictionary can hold different queue message types, cast by the
    /// list's indexer.
    /// </summary>
    [System.Serializable]
    [ProtoContractTemplate(true)]
    public class GlobalCraftQueueDictionaryMessage : ProtobufDictionary<int, object>
    {
    }

    /// <summary>
    /// Static definition of a global craft queue: which crafts it makes, its slot limits and the
    /// unlock price.
    /// </summary>
    [System.Serializable]
    [ProtoContract]
    public class GlobalCraftQueueMessage : ProtobufMessage, IGlobalCraftQueueMessage
    {
        /// <summary>
        /// The unique id of the global craft queue on the server.
        /// </summary>
        [ProtoMember(1)]
        public int id;

        /// <summary>
        /// Name.
        /// </summary>
        [ProtoMember(2)]
        public string name;

        /// <summary>
        /// Category.
        /// </summary>
        [ProtoMember(3)]
        public int category;

        /// <summary>
        /// Sub-category.
        /// </summary>
        [ProtoMember(4)]
        public int subcategory;

        /// <summary>
        /// The crafts that can be queued.
        /// </summary>
        [ProtoMember(5)]
        public int[] crafts;

        /// <summary>
        /// The maximum number of slots that the queue can hold.
        /// </summary>
        [ProtoMember(6)]
        public int maxQueueSlots;

        /// <summary>
        /// The initial number of slots that the queue can hold.
        /// </summary>
        [ProtoMember(7)]
        public int initialQueueSlots;

        /// <summary>
        /// The cost to unlock an additional slot on the queue.
        /// </summary>
        [ProtoMember(8)]
        public CostMessage queueSlotUnlockCost;
        
        public GlobalCraftQueueMessage BaseGlobalCraftQueue { get { return this; } }

        /// <summary>
        /// The favor price of the slot at slotIndex (the number of slots already unlocked): each
        /// slot beyond the initial ones costs queueSlotUnlockCost.favorCost once more than the one
        /// before it. Example: favorCost 5 and 1 initial slot give 5 for slot 1 and 10 for slot 2.
        /// </summary>
        public int UnlockSlotFavorCost(int slotIndex)
        {
            return queueSlotUnlockCost.favorCost * (slotIndex - initialQueueSlots + 1);
        }

        /// <summary>
        /// Checks if the queue can queue this craft.
        /// </summary>
        public bool CanQueueMakeCraft(int craftId)
        {
            // Array.IndexOf throws when crafts is null, which is how protobuf leaves an empty
            // repeated field, so a queue with no crafts returns false here.
            return crafts != null && System.Array.IndexOf(crafts, craftId) > -1;
        }
    }
}
