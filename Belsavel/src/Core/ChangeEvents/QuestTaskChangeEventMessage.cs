/*
 * Reports the progress of one task of a quest as a change event. The header is stamped with the
 * current time through the parameterless constructor, and the four-argument one then stores the
 * quest, progress, task index and task type.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Reports the progress of one quest task.
    /// </summary>
    [ProtoContract]
    public class QuestTaskChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        public QuestTaskChangeEventMessage()
        {
            this.ChangeEventMessage = new ChangeEventMessage();
        }

        /// <summary>
        /// The arguments are stored as given, with no range check. For example, progress 0.5 with
        /// taskIndex 2 is sent as is.
        /// </summary>
        public QuestTaskChangeEventMessage(int questId, double progress, int taskIndex, int taskType) : this()
        {
            this.questId = questId;
            this.progress = progress;
            this.taskIndex = taskIndex;
            this.taskType = taskType;
        }

        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage
        {
            get;
            private set;
        }

        [ProtoMember(2)]
        public int questId;

        /// <summary>
        /// A double, so fractional progress values are kept exactly as passed.
        /// </summary>
        [ProtoMember(3)]
        public double progress;

        [ProtoMember(4)]
        public int taskIndex;

        [ProtoMember(5)]
        public int taskType;
    }
}
