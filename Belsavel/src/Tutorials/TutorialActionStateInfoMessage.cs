/*
 * Protobuf contract naming an animator state and a parameter for a tutorial action, with the value
 * kept as a string.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialActionStateInfoMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string stateName;
        [ProtoMember(2)]
        public string animatorParameter;
        [ProtoMember(3)]
        public string parameterValue;
    }
}
