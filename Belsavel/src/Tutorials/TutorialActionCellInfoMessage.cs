/*
 * Protobuf contract giving a tutorial action a cell id plus an item id, category and subcategory,
 * each of which defaults to 0.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Tutorials
{
    [Serializable]
    [ProtoContract]
    public class TutorialActionCellInfoMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public ulong cellId;
        [ProtoMember(2)]
        public int itemId = 0;
        [ProtoMember(3)]
        public int category = 0;
        [ProtoMember(4)]
        public int subcategory = 0;
    }
}
