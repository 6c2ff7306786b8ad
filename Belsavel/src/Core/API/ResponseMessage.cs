/*
 * Decoded server reply: callResult plus raw game-context and model byte blobs. startTime, endTime
 * and deserializedModelMessages are not protobuf members; StormAPI fills them locally after the
 * exchange.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using Belsavel.Core.GameContext;
using ProtoBuf;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class ResponseMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public CallResultMessage callResult;
		[ProtoMember(2)]
		public byte[] gameContext;
		[ProtoMember(3)]
		public byte[] patchGameContext;
		[ProtoMember(4)]
		public string[] modelKeys;
		[ProtoMember(5)]
		public byte[][] modelValues;
		[ProtoMember(6)]
		public string[] patchedModelKeys;
		[ProtoMember(7)]
		public byte[][] patchedModelValues;
			
		public float startTime;
		public float endTime;

		public Dictionary<string, ProtobufMessage> deserializedModelMessages;
		
		/// <summary>
		/// callResult is never null here, so HasError and ErrorMessage can read it; a default one
		/// has success false.
		/// </summary>
		public ResponseMessage() : base()
		{
			callResult = new CallResultMessage();
		}
		
		public ResponseMessage(ErrorMessage errorMessage) : this() {
			callResult.error = errorMessage;
			callResult.success = false;
		}
		
		/// <summary>
		/// Also true for a freshly constructed instance before deserialization.
		/// </summary>
		public bool HasError { 
			get
			{
				return !callResult.success;
			}
		}
		
		public bool IsConnectionError {
			get { 
				if (this.ErrorMessage == null)
				{
					return false;
				}
				
				return this.ErrorMessage.IsConnectionError; 
			}
		}
		
		public ErrorMessage ErrorMessage {
			get
			{
				if (!callResult.success)
				{
					// check if there is no error message, which means the api returned some weird info
					if (callResult.error == null)
					{
						// A failed result with no error becomes a new CallResultError with code
						// -1, built on each read, so IsConnectionError is false for it.
						ErrorMessage errorMessage = new ErrorMessage("Unknown Error in API call", -1);
						errorMessage.errorType = ErrorMessage.ErrorType.CallResultError;
						return errorMessage;
					}
					
					return callResult.error;
				}
				
				// return null if we didnt have an error
				return null;
			}
		}
	}
}
