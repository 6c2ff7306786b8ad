/*
 * Protobuf description of one content package: its bundle names, name, priority and minimum level,
 * under field numbers 1 to 4.
 */
using System.Collections.Generic;

using ProtoBuf;

using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
    [ProtoContract]
    public class PackageMessage : ProtobufMessage
    {   
        [ProtoMember (1)]
        public List<string> bundles;
        
        [ProtoMember (2)]
        public string name;
        
        [ProtoMember (3)]
        public int priority;
        
        [ProtoMember (4)]
        public int minLevel;

        /// <summary>
        /// The parameterless constructor lets the serializer create an instance before it fills the
        /// fields.
        /// </summary>
        public PackageMessage()
        {
        }
        
        public PackageMessage(
            List<string> bundles,
            string name, 
            int priority, 
            int minLevel)
        {
            this.bundles = bundles;
            this.name = name;
            this.priority = priority;
            this.minLevel = minLevel;
        }
    }
}
