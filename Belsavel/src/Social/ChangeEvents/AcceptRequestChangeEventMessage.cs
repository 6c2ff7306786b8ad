/*
 * Defines a protobuf-net change event message that carries two lists of string ids, request ids
 * and profile ids, alongside a ChangeEventMessage in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social.ChangeEvents
{
	[ProtoContract]
	public class AcceptRequestChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public List<string> requestIds;

		[ProtoMember(3)]
		public List<string> profileIds;

		public AcceptRequestChangeEventMessage () : base ()
		{
		}

		public AcceptRequestChangeEventMessage (List<string> requestIds, List<string> profileIds) : this ()
		{
			// Only this constructor creates the ChangeEventMessage, and the lists are kept as the
			// given references.
			ChangeEventMessage = new ChangeEventMessage();
			this.requestIds = requestIds;
			this.profileIds = profileIds;
		}
	}
}
