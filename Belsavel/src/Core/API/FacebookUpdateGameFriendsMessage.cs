/*
 * Builds the updateFacebookGameFriendsProtobuf request with the given facebookGameFriends string
 * as field 2. Unlike most requests here it leaves ct unset, so IsBlockingCall is false and
 * StormAPI sends it without queueing.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class FacebookUpdateGameFriendsMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string facebookGameFriends;

		public FacebookUpdateGameFriendsMessage(string facebookGameFriends) : base()
		{ 
			RequestMessage = new RequestMessage("updateFacebookGameFriendsProtobuf");
			
			this.facebookGameFriends = facebookGameFriends;
		}
	}
}
