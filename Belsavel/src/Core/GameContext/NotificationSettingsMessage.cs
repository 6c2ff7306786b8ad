/*
 * Protobuf message with one flag, field 1, for turning all local notifications on or off.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
    [Serializable, ProtoContract]
    public class NotificationSettingsMessage : ProtobufMessage
    {
        [ProtoMember(1), S8ServerDefaultValue(0)]
        public bool isAllLocalNotificationEnabled;
    }
}
