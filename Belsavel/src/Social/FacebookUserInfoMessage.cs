/*
 * Declares the protobuf-net message types for Facebook user info: the top-level message holds
 * separate app request info for gift sending and gift accepting, each combining limits with a
 * history record, plus a HUD button dismiss time.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Social
{
	[Serializable]
	[ProtoContract]
	public class AppRequestHistoryMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int numOfRequests;

		[ProtoMember(2)]
		public int numOfNewRecords;

		[ProtoMember(3)]
		public long latestTimestamp;
	}

	[Serializable]
	[ProtoContract]
	public class AppRequestInfoMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public AppRequestLimitMessage limits;

		[ProtoMember(2)]
		public AppRequestHistoryMessage history;	
	}

	[Serializable]
	[ProtoContract]
	public class AppRequestLimitMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int maxLimit;

		[ProtoMember(2)]
		public int cooldown;	

		[ProtoMember(3)]
		public int timeFrame;
	}

	[Serializable]
	[ProtoContract]
	public class FacebookUserInfoMessage : ProtobufMessage
	{
		/// <summary>
		/// The nested members are references and stay null when not set, so readers should check
		/// them before using limits or history.
		/// </summary>
		[ProtoMember(1)]
		public AppRequestInfoMessage giftSendInfo;
		
		[ProtoMember(2)]
		public AppRequestInfoMessage giftAcceptInfo;
		
		[ProtoMember(3)]
		public long hudButtonDismissTime;
	}
}
