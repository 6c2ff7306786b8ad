using ProtoBuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Change event recording that the user declined to connect to Facebook once more.
    /// </summary>
    [ProtoContract]
    public class DeclinedFBConnectChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        public DeclinedFBConnectChangeEventMessage()
        {
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }
    }
}
