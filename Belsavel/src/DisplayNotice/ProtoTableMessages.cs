// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.DisplayNotice
{
	[Serializable, ProtoContract]
	public class AnnouncementNoticeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class BundlePackNoticeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DailyBonusNoticeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class DynamicItemNoticeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class MembershipExpiredDisplayNoticeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class MembershipMessageDisplayNoticeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class RateThisGameDeclinedChangeEventMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ValuePackNoticeMessage : ProtobufMessage
	{
	}
}
