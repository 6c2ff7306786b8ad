using Belsavel.Core.Protobuf;
using System;
using ProtoBuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Header of every change event: the version the queue stamps on it and the time it was made.
    /// </summary>
    [Serializable, ProtoContract]
    public class ChangeEventMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public uint version;

        [ProtoMember(2)]
        public long time;

        public ChangeEventMessage()
        {
            time = TimeUtils.Now;
        }
    }
}
