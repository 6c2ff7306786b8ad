/*
 * Defines a protobuf-net change event message naming a list of target profile ids and one integer
 * gift item id, with a ChangeEventMessage in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social.ChangeEvents
{
	[ProtoContract]
	public class SendGiftChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public List<string> toProfileIds;

		[ProtoMember(3)]
		public int giftItemId;

		public SendGiftChangeEventMessage () : base ()
		{
		}

		public SendGiftChangeEventMessage (List<string> toProfileIds, int giftItemId) : this ()
		{
			// Each instance built here gets its own new ChangeEventMessage, while the id list
			// reference is kept as passed.
			ChangeEventMessage = new ChangeEventMessage();
			this.toProfileIds = toProfileIds;
			this.giftItemId = giftItemId;
		}
	}
}
