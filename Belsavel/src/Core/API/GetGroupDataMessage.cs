/*
 * Builds the blocking getGroupDataProtobuf request; the constructor's accessToken argument is sent
 * as field 2, facebookAccessToken, next to the common RequestMessage in field 1.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class GetGroupDataMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string facebookAccessToken;

		public GetGroupDataMessage(string accessToken) : base()
		{ 
			RequestMessage = new RequestMessage("getGroupDataProtobuf");
			RequestMessage.ct = "b";
			facebookAccessToken = accessToken;
		}
	}
}
