/*
 * Protobuf message holding a list of per-board item summary groups.
 */
using Belsavel.Core.Protobuf;
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class ItemSummariesMessage : ProtobufMessage
	{
		[ProtoMember(1)] public List<BoardItemSummariesMessage> boardSummaries;
	}
}
