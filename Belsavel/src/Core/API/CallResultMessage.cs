/*
 * Outcome block of a server response, read by ResponseMessage and StormAPI: success picks error or
 * success handling, and clearLocalData also raises OnSyncError.
 */
using UnityEngine;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Core.API {
	[ProtoContract]
	public class CallResultMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public bool success;
		[ProtoMember(2)]
		public ErrorMessage error;
		[ProtoMember(3)]
		public SessionMessage session;
		[ProtoMember(4)]
		public int serverTime;
		[ProtoMember(5)]
		public bool clearLocalData;
		
		public CallResultMessage() : base() {}
	
		/// <summary>
		/// False when no error is attached, whatever success says.
		/// </summary>
		public bool IsConnectionError {
			get
			{
				return error != null && error.IsConnectionError;
			}
		}
	}
}
