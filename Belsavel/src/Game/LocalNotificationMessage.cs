using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Game
{
	/// <summary>
	/// Configuration for one local notification. The ProtoMember numbers fix the wire format, so
	/// keep them stable.
	/// </summary>
	[ProtoContract()]
	[Serializable]
	public class LocalNotificationMessage : ProtobufMessage
	{
		/// <summary>
		/// The collector counts the texts, so a message sent without any has an empty list.
		/// </summary>
		public LocalNotificationMessage()
		{
			texts = new List<string>();
		}
		
		[ProtoMember(1)]	public int notificationId;
		[ProtoMember(2)]	public LocalNotificationType notificationType;
		/// <summary>
		/// Delay in seconds. It is ignored for the energy-refilled type.
		/// </summary>
		[ProtoMember(3)]	public int interval;
		/// <summary>
		/// Lower values win when two messages share a firing time.
		/// </summary>
		[ProtoMember(4)]	public int priority;

		[ProtoMember(5)]	public List<string> texts;
	}
}
