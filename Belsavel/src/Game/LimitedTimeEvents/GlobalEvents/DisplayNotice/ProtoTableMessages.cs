// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game.LimitedTimeEvents.GlobalEvents.DisplayNotice
{
	[Serializable, ProtoContract]
	public class GlobalEventEventEndRewardNoticeMessage : ProtobufMessage
	{
		[ProtoMember(1)] public Belsavel.DisplayNotice.DisplayNoticeMessage displayNotice;
		[ProtoMember(2)] public Belsavel.Items.ItemQuantityListMessage rewards;
		[ProtoMember(3)] public string headerText;
		[ProtoMember(4)] public string bodyText;
		[ProtoMember(5)] public string imageName;
	}

	[Serializable, ProtoContract]
	public class GlobalEventThresholdRewardNoticeMessage : ProtobufMessage
	{
		[ProtoMember(1)] public Belsavel.DisplayNotice.DisplayNoticeMessage displayNotice;
		[ProtoMember(2)] public Belsavel.Items.ItemQuantityListMessage rewards;
		[ProtoMember(3)] public int prizeNumber;
		[ProtoMember(4)] public bool presentImmediate;
	}
}
