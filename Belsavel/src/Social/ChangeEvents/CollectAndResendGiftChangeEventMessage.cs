/*
 * Defines a protobuf-net change event message carrying a list of gift ids and a list of profile
 * ids, with a ChangeEventMessage in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social.ChangeEvents
{
	[ProtoContract]
	public class CollectAndResendGiftChangeEventMessage : ProtobufMessage, IChangeEvent, ISerializableByteArray
	{
		[ProtoMember(1, IsRequired=true, Name="changeEventMessage")]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)]
		public List<string> giftIds;

		[ProtoMember(3)]
		public List<string> profileIds;

		/// <summary>
		/// The parameterless constructor leaves ChangeEventMessage and both lists null;
		/// protobuf-net can use it when deserializing and then fill the members from the data.
		/// </summary>
		public CollectAndResendGiftChangeEventMessage () : base ()
		{
		}

		public CollectAndResendGiftChangeEventMessage (List<string> giftIds, List<string> profileIds) : this ()
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.giftIds = giftIds;
			this.profileIds = profileIds;
		}
	}
}
