/*
 * Reports a completed quest by id as a change event. Both constructors stamp a new header with the
 * current time before the id is stored.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Sent once when a quest completes.
    /// </summary>
    [ProtoContract]
    public class QuestCompleteChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public QuestCompleteChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        public QuestCompleteChangeEventMessage(int questId) : this()
        {
            this.questId = questId;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// This stays 0 after the parameterless constructor until protobuf-net reads field 2.
        /// </summary>
        [ProtoMember(2)]
        public int questId;
    }
}
