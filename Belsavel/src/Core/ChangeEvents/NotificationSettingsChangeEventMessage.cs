/*
 * Wraps a notification-settings message as a protobuf change event: field 1 carries the common
 * change-event header and field 2 the new settings, and callers hand the event to the shared
 * ChangeEventController to be queued.
 */
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    [Serializable, ProtoContract]
    public class NotificationSettingsChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
    {
        [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage { get; private set; }

        [ProtoMember(2)]
        public NotificationSettingsMessage settingsMessage;

        public NotificationSettingsChangeEventMessage(NotificationSettingsMessage inputSettingsMessage)
            : this()
        {
            settingsMessage = inputSettingsMessage;
        }

        /// <summary>
        /// Both constructors create the header here, the settings one through this(), so the
        /// required field 1 is set.
        /// </summary>
        public NotificationSettingsChangeEventMessage()
        {
            ChangeEventMessage = new ChangeEventMessage();
        }

        /// <summary>
        /// Only adds the event to the controller; nothing here serializes or sends it.
        /// </summary>
        public void QueueEvent()
        {
            ChangeEventController.Instance.AddChangeEvent(this);
        }
    }
}
