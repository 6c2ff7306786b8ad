/*
 * Protobuf change event recording whether puzzle hints are on, queued through the shared
 * ChangeEventController like the settings change events.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [Serializable, ProtoContract]
    public class PuzzleHintsChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
    {
        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage { get; private set; }

        [ProtoMember(2)]
        public bool hintsEnabled;

        /// <summary>
        /// Creates the required header; hintsEnabled stays false until the caller sets it.
        /// </summary>
        public PuzzleHintsChangeEventMessage()
        {
            ChangeEventMessage = new ChangeEventMessage();
        }

        public void QueueEvent() {
            ChangeEventController.Instance.AddChangeEvent(this);
        }
    }
}
