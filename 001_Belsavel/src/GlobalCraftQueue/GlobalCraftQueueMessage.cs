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
    public class GlobalCraftQueueMessage : ProtobufMessage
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
        
        /// <summary>
        /// Checks if the queue can queue this craft.
        /// </summary>
        public bool CanQueueMakeCraft(int craftId)
        {
            // Array.IndexOf throws when crafts is null, which is how protobuf leaves an empty
            // repeated field, so a queue with no crafts throws here.
            return System.Array.IndexOf(crafts, craftId) > -1;
        }
    }
}
