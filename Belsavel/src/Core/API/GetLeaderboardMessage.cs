/*
 * Builds the blocking getLeaderboardProtobuf request; the constructor's accessToken argument is
 * sent as field 2, facebookAccessToken, next to the common RequestMessage in field 1.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class GetLeaderboardMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string facebookAccessToken;

		public GetLeaderboardMessage(string accessToken) : base()
		{ 
			RequestMessage = new RequestMessage("getLeaderboardProtobuf");
			RequestMessage.ct = "b";
			facebookAccessToken = accessToken;
		}
	}
}
