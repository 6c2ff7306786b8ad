/*
 * Defines a protobuf-net change event message holding a list of target profile ids and one integer
 * request item id, with a ChangeEventMessage in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social.ChangeEvents
{
	[ProtoContract]
	public class SendRequestChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public List<string> toProfileIds;
		
		/// <summary>
		/// As a plain int, the item id is 0 on an instance from the parameterless constructor until
		/// deserialized data sets it.
		/// </summary>
		[ProtoMember(3)]
        public int requestItemId;

		public SendRequestChangeEventMessage () : base ()
		{
		}

		public SendRequestChangeEventMessage (List<string> toProfileIds, int requestItemId) : this ()
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.toProfileIds = toProfileIds;
			this.requestItemId = requestItemId;
		}
	}
}
