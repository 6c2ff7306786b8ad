/*
 * An API request with one required protobuf field, a RequestMessage that the constructor creates
 * with the name "unlockAllLevels".
 */
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.Levels
{
    [ProtoContract]
	public class UnlockAllLevelsMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
        [ProtoMember(1, IsRequired=true, Name="requestMessage")]
        public RequestMessage RequestMessage { get; set; }
	
        public UnlockAllLevelsMessage() {
            RequestMessage = new RequestMessage("unlockAllLevels");
        }
    }
}
