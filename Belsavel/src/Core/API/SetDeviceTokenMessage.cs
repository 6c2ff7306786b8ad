/*
 * Builds the setDeviceToken request. The constructor does not set deviceToken, so the caller fills
 * it, and ct is unset, which makes the call non-blocking.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class SetDeviceTokenMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string deviceToken;
	
		public SetDeviceTokenMessage() : base()
		{ 
			RequestMessage = new RequestMessage("setDeviceToken");
		}
	}
}
