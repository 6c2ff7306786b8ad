/*
 * Describes a failed call by text, numeric code and ErrorType; the chained constructors each fill
 * one more field, and IsConnectionError groups transport-level failures.
 */
using UnityEngine;
using Belsavel.Core.API;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API {	
	[ProtoContract]
	public class ErrorMessage : ProtobufMessage
	{
		public enum ErrorType
		{
			UnknownResponse = 0,
			HTTPError = 1,
			CallResultError = 2
		}
		
		[ProtoMember(1)]
		public string message;
		[ProtoMember(2)]
		public int code;
		[ProtoMember(3)]
		public ErrorType errorType = ErrorType.UnknownResponse;
		
		public ErrorMessage() {}
		public ErrorMessage(string message) : this(){
			this.message = message;
		}
		
		public ErrorMessage(string message, int code) : this(message) {
			this.code = code;
		}

		public ErrorMessage(string message, int code, ErrorType errorType) : this(message, code) {
			this.errorType = errorType;
		}
		
		/// <summary>
		/// Because UnknownResponse is the default, an ErrorMessage whose type was never set counts
		/// as a connection error; only CallResultError does not.
		/// </summary>
		public bool IsConnectionError {
			get { 
				return this.errorType == ErrorType.HTTPError || 
					this.errorType == ErrorType.UnknownResponse;
				}
		}
	}
}
