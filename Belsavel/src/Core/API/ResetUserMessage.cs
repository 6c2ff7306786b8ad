/*
 * Builds the resetUser request, a bare RequestMessage with ct unset, so StormAPI sends it at once
 * without blocking-call queueing.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API {
	[ProtoContract]
	public class ResetUserMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		
		public ResetUserMessage() : base() {
			RequestMessage = new RequestMessage("resetUser");
		}
	}
}
