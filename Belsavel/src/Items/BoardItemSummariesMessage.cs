/*
 * Protobuf message grouping one board's item summaries under its boardId.
 */
using Belsavel.Core.Protobuf;
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace Belsavel.Items
{
	[Serializable, ProtoContract]
	public class BoardItemSummariesMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int boardId;
		[ProtoMember(2)] public List<BoardItemSummaryMessage> summaries;
	}
}
