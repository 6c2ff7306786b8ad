/*
 * Builds the facebookProtobufLogin request, a blocking call (ct "b") that carries the Facebook
 * fbuid, fbProfile, appRequests and accessToken strings as fields 2 to 5.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class FacebookLoginMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string fbuid;
		[ProtoMember(3)]
		public string fbProfile;
		[ProtoMember(4)]
		public string appRequests;
		[ProtoMember(5)]
		public string accessToken;
	
		/// <summary>
		/// Arguments are stored unchanged; protobuf-net leaves any null one out of the serialized
		/// message.
		/// </summary>
		public FacebookLoginMessage(string fbuid,string fbProfile,string appRequests,string accessToken) : base()
		{ 
			RequestMessage = new RequestMessage("facebookProtobufLogin");
			RequestMessage.ct = "b";
			
			this.fbuid = fbuid;
			this.fbProfile = fbProfile;
			this.appRequests = appRequests;
			this.accessToken = accessToken;
		}
	}
}
