/*
 * Builds the facebookLogout request, which carries only its RequestMessage; ct "b" makes StormAPI
 * handle it as a blocking call, one at a time.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class FacebookLogoutMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
	
		public FacebookLogoutMessage() : base()
		{ 
			RequestMessage = new RequestMessage("facebookLogout");
			RequestMessage.ct = "b";
		}
	}
}
