/*
 * Holds logging priority preferences as a protobuf dictionary that maps a category name to details
 * whose integer priority is cast to PriorityLevel when read. The entry keyed "root" gives the root
 * priority, and asking for a category with no entry returns NOTSET instead of throwing.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

using PriorityLevel = Belsavel.S8Log.PriorityLevel;

namespace Belsavel.Core.AppConstants
{
    [Serializable]
    [ProtoContract]
    public class TrackingPreferenceDetailsMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int priority;
    }
    
    [Serializable]
    [ProtoContractTemplate]
    public class TrackingPreferenceMessage : ProtobufDictionary<string, TrackingPreferenceDetailsMessage>
    {
        private const string ROOT_CATEGORY_NAME = "root";
        
        public bool HasPriorityForCategory(string category) {
            return data.ContainsKey(category);
        }

        public PriorityLevel GetPriorityForCategory(string category) {
            if (HasPriorityForCategory(category)) {
                // The cast does no validation, so a stored number that matches no PriorityLevel
                // member comes back as an unnamed enum value.
                return (PriorityLevel)data[category].priority;
            }
            return PriorityLevel.NOTSET;
        }

        public bool HasRootPriority() {
            return HasPriorityForCategory(ROOT_CATEGORY_NAME);
        }

        public PriorityLevel RootPriority {
            get {
                return GetPriorityForCategory(ROOT_CATEGORY_NAME);
            }
        }
        
    }

}
