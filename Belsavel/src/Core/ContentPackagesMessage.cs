/*
 * Protobuf message carrying the list of package descriptions under field number 1.
 */
using System.Collections.Generic;

using ProtoBuf;

using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
    [ProtoContract]
    public class ContentPackagesMessage : ProtobufMessage
    {
        [ProtoMember (1)]
        public List<PackageMessage> packages;
    }
}
