using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.GlobalCraftQueue
{
    /// <summary>
    /// One craft in a player's global craft queue and its state.
    /// </summary>
    [System.Serializable]
    [ProtoContract]
    public class UserGlobalCraftStateMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int craftId;

        [ProtoMember(2)]
        public UserGlobalCraftState state;

        /// <summary>
        /// A fertilized craft is complete, whatever time is left on it.
        /// </summary>
        public bool IsInFinishedState()
        {
            return state == UserGlobalCraftState.Complete;
        }
    }
}
