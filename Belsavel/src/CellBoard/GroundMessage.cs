/*
 * Wraps the board's list of ground blocks. OverwriteList makes deserialization replace the list
 * instead of appending to it.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.CellBoard
{
    [ProtoContract]
    [Serializable]
    public class GroundMessage : ProtobufMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        public List<GroundBlockMessage> groundBlocks;
    }
}
