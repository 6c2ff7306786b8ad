/*
 * Carries the session token in a response; after protobuf-net deserializes it, a non-empty token
 * replaces StormAPI's sessionToken, which later RequestMessages copy.
 */
using UnityEngine;
using Belsavel.Core.API;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API {
	[ProtoContract]
	public class SessionMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string token;
		
		public SessionMessage() : base() {}
		
		[ProtoAfterDeserialization]
		public void updateAPISession()
		{
			if (!string.IsNullOrEmpty(token)) {
				StormAPI.Instance.sessionToken = token;
			}
		}
	}
}
