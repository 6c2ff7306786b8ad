/*
 * Protobuf user settings that nest the sound and notification settings messages beside a
 * multi-device flag; the nested messages also carry SerializeField for Unity serialization.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;
using UnityEngine;

namespace Belsavel.Core.GameContext
{
    [Serializable]
    [ProtoContract]
    public class UserSettingsMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        [SerializeField]
        public SoundSettingsMessage soundSettings;

        [ProtoMember(2)]
        public bool isMultiDeviceEnabled;

        [ProtoMember(3)]
        [SerializeField]
        public NotificationSettingsMessage notificationSettings;
    }
}
