/*
 * Builds the getNews2 request, which carries only a RequestMessage with ct "b", so StormAPI treats
 * it as a blocking call.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class GetNewsMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
	
		public GetNewsMessage() : base()
		{ 
			RequestMessage = new RequestMessage("getNews2");
			RequestMessage.ct = "b";
		}
	}
}
