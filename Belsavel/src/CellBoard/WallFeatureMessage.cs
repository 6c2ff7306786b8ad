/*
 * Holds the board's walls as one list, which is replaced, not appended to, when deserialized into
 * an existing object.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class WallFeatureMessage : ProtobufMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        public List<WallMessage> walls;
    }
}
