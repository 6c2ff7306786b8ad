using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The daily window, in seconds from local midnight, in which local notifications may fire.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class LocalNotificationConstantsMessage : ProtobufMessage
	{
		public LocalNotificationConstantsMessage()
		{
		}

		[ProtoMember(1)]	public int sendingWindowStartTime;
		[ProtoMember(2)]	public int sendingWindowEndTime;
	}
}
