/*
 * Protobuf contract giving a tutorial action a craft id and a fertilize flag.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialActionCraftInfoMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int craftId;
        [ProtoMember(2)]
        public bool fertilize;
    }
}
