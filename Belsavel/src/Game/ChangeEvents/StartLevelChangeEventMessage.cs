/*
 * Protobuf change event for a level start; it holds only the shared change event envelope, which
 * the constructor fills so that a new event already has one to serialize.
 */
using ProtoBuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Change event recording that the player started a level.
    /// </summary>
    [ProtoContract]
    public class StartLevelChangeEventMessage
    : Belsavel.Core.Protobuf.ProtobufMessage
    , Belsavel.Core.ChangeEvents.IChangeEvent
    {
        /// <summary>
        /// Marked required, so protobuf-net always writes field 1 and expects it when reading.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public Belsavel.Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        public StartLevelChangeEventMessage()
        {
            ChangeEventMessage = new Belsavel.Core.ChangeEvents.ChangeEventMessage();
        }
    }
}
