/*
 * Protobuf sound settings with separate flags for music and for effects, each carrying a server
 * default attribute of 0.
 */
using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
    [Serializable, ProtoContract]
    public class SoundSettingsMessage : ProtobufMessage
    {
        [ProtoMember(1), S8ServerDefaultValue(0)]
        public bool isMusicSoundEnabled;

        [ProtoMember(2), S8ServerDefaultValue(0)]
        public bool isEffectsSoundEnabled;
    }
}
