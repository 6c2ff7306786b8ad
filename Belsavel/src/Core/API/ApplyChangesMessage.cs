/*
 * Builds the applyChanges request; vsdrf "patch2" replaces the RequestMessage default, and ct "b"
 * makes IsBlockingCall true, so StormAPI runs it one blocking call at a time.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class ApplyChangesMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{		
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		
		public ApplyChangesMessage() 
		{
			RequestMessage = new RequestMessage("applyChanges");
			RequestMessage.vsdrf = "patch2";
			RequestMessage.ct = "b";
		}
	}
}
