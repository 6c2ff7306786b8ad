/*
 * Decoration attached to a wall, serialized by protobuf-net. Only itemId can be set from outside;
 * heightIndex and startTime are private and are filled only by deserialization.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class WallDecorationMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int itemId;

        [ProtoMember(2)]
        private int heightIndex;

        [ProtoMember(3)]
        private long startTime;

        public WallDecorationMessage()
        {
        }

        public WallDecorationMessage(int itemId)
        {
            this.itemId = itemId;
        }
    }
}
