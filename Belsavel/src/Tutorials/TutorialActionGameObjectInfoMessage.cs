/*
 * Protobuf contract listing names, tags and layers for a tutorial action; each array starts empty
 * rather than null, so it can be iterated without null checks.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialActionGameObjectInfoMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string[] names = new string[0];
        [ProtoMember(2)]
        public string[] tags = new string[0];
        [ProtoMember(3)]
        public string[] layers = new string[0];
    }
}
