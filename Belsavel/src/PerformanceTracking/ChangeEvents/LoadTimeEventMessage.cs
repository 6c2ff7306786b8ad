/*
 * A protobuf record of one load-time measurement: an identifier, the elapsed milliseconds, whether
 * it timed out and whether it was the first launch. The four-argument constructor fills every
 * field, and the empty one leaves them at their defaults.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.PerformanceTracking.ChangeEvents
{
	[Serializable]
	[ProtoContract]
	public class LoadTimeEventMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string identifier;

		[ProtoMember(2)]
		public long loadTimeMS;

		[ProtoMember(3)]
		public bool timedOut;

		[ProtoMember(4)]
		public bool isFirstLaunch;

		public LoadTimeEventMessage()
		{}

		public LoadTimeEventMessage(string id, long loadTime, bool timedOut, bool isFirstLaunch)
		{
			this.identifier = id;
			this.loadTimeMS = loadTime;
			this.timedOut = timedOut;
			this.isFirstLaunch = isFirstLaunch;
		}
	}
}
