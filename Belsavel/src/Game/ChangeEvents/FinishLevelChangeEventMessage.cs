using ProtoBuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Change event recording that the player won a level, with the score and stars reached; the
    /// level's progress is kept in the user info.
    /// </summary>
    [ProtoContract]
    public class FinishLevelChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        [ProtoMember(2)]
        public int levelId;
        [ProtoMember(3)]
        public int score;
        [ProtoMember(4)]
        public int stars;

        public FinishLevelChangeEventMessage()
        {
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }
    }
}
