using ProtoBuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Change event recording that the player won a level; the level's progress is kept in the user info.
    /// </summary>
    [ProtoContract]
    public class FinishLevelChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        public FinishLevelChangeEventMessage()
        {
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }
    }
}
