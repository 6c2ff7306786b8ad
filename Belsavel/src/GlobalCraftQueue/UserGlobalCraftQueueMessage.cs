using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Currency;
using System.Collections.Generic;

namespace Belsavel.GlobalCraftQueue
{
    /// <summary>
    /// Per-player queue states keyed by craft queue id.
    /// </summary>
    [System.Serializable]
    [ProtoContractTemplate]
    public class UserGlobalCraftQueueDictionaryMessage : ProtobufDictionary<int, UserGlobalCraftQueueMessage>
    {
    }

    /// <summary>
    /// One player's state for one global craft queue; crafts in queueCrafts build one after another
    /// from startTime.
    /// </summary>
    [System.Serializable]
    [ProtoContract]
    public class UserGlobalCraftQueueMessage : ProtobufMessage
    {
        /// <summary>
        /// The id of the global craft queue that this was loaded from.
        /// </summary>
        [ProtoMember(1)]
        public int craftQueueId;

        /// <summary>
        /// The unlocked slots.
        /// </summary>
        [ProtoMember(2)]
        public int unlockedSlots;

        /// <summary>
        /// The queue crafts.
        /// </summary>
        [ProtoMember(3)]
        private List<UserGlobalCraftStateMessage> _queueCrafts;
        
        /// <summary>
        /// The start time of the first queued craft.  Construction is started here.
        /// </summary>
        [ProtoMember(4)]
        public long startTime;
        
        public UserGlobalCraftQueueMessage()
        {
        }
        
        public UserGlobalCraftQueueMessage(int craftQueueId)
        {
            this.craftQueueId = craftQueueId;
        }

        /// <summary>
        /// Never returns null; a missing list, as after deserializing an empty queue, is created on
        /// first read.
        /// </summary>
        public List<UserGlobalCraftStateMessage> queueCrafts
        {
            get
            {
                if(_queueCrafts == null)
                {
                    _queueCrafts = new List<UserGlobalCraftStateMessage>();
                }
                return _queueCrafts;
            }
            set { _queueCrafts = value; }
        }
        
        /// <summary>
        /// Returns the craft state at the given slot index.  Returns null if there is not one.
        /// </summary>
        public UserGlobalCraftStateMessage CraftStateAtIndex(int slotIndex)
        {
            // A negative or out-of-range index returns null and never throws.
            if (slotIndex >= queueCrafts.Count || slotIndex < 0)
            {
                return null;
            }
            return queueCrafts[slotIndex];
        }
    }
}
