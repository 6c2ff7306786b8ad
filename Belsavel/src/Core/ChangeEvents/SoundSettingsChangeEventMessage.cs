/*
 * Wraps a sound-settings message as a protobuf change event, with the shared change-event header
 * in field 1 and the new settings in field 2, queued through ChangeEventController.
 */
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [Serializable, ProtoContract]
    public class SoundSettingsChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
    {
        [ProtoMember(1, Name="changeEventMessage", IsRequired=true)]
        public ChangeEventMessage ChangeEventMessage { get; private set; }

        [ProtoMember(2)]
        public SoundSettingsMessage settingsMessage;

        /// <summary>
        /// Chains to the parameterless constructor first, so the required header exists before the
        /// settings are stored.
        /// </summary>
        public SoundSettingsChangeEventMessage(SoundSettingsMessage inputSettingsMessage)
            : this()
        {
            settingsMessage = inputSettingsMessage;
        }

        public SoundSettingsChangeEventMessage()
        {
            ChangeEventMessage = new ChangeEventMessage();
        }

        public void QueueEvent() {
            ChangeEventController.Instance.AddChangeEvent(this);
        }
    }
}
