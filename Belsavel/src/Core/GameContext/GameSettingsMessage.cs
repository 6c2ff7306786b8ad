/*
 * Protobuf settings message whose isHintsEnabled is true for a freshly constructed instance but
 * reset to false just before deserialization, so a decoded message without field 1 reads as false.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
    [Serializable, ProtoContract]
    public class GameSettingsMessage : ProtobufMessage
    {
        public GameSettingsMessage()
        {
            isHintsEnabled = true;
        }

        [ProtoMember(1), S8ServerDefaultValue(0)]
        public bool isHintsEnabled;

        [ProtoBeforeDeserialization]
        private void ResetToWireDefaults()
        {
            // An omitted field on the wire means the zero default.
            isHintsEnabled = false;
        }
    }
}
