/*
 * Describes the start of a quest as a protobuf change event that carries the quest id at field 2
 * beside the shared ChangeEventMessage at field 1.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Sent when a quest with no stored progress starts.
    /// </summary>
    [ProtoContract]
    public class StartQuestChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public StartQuestChangeEventMessage()
        {
            // Built here so the property is set on a new object; reading field 1 replaces it.
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        public StartQuestChangeEventMessage(int questId) : this()
        {
            this.questId = questId;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        public int questId;
    }
}
