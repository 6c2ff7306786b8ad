/*
 * Common header sent as field 1 of every request message. It names the API method and carries the
 * client version, session token, OS name, format tags and any piggybacked change events.
 */
using UnityEngine;
using ProtoBuf;
using System;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.Core.Initialization;

namespace Belsavel.Core.API { 
	[ProtoContract]
	public class RequestMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string cv;
		[ProtoMember(2)]
		public string method;
		[ProtoMember(3)]
		public string ctx;
		[ProtoMember(4)]
		public string st;
		[ProtoMember(5)]
		public string sh;
		[ProtoMember(6)]
		public string rf;
		[ProtoMember(7)]
		public string vsdrf;
		[ProtoMember(8)]
		public string nflrt;
		[ProtoMember(9)]
		public string ct;
		[ProtoMember(10)]
		public SelfDescribingProtobufMessage[] changeEvents;
		[ProtoMember(11)]
		public string osName;

		public RequestMessage() : base()
		{
			rf = "protobuf";
			vsdrf = "patch";
			
			cv = AppConfig.Instance.Version;
			
			sh = "BbCzEcaxmVimuhGdYIiWoGhbkqFmKifjPQ3i7lm3gPo=";
			nflrt = "2015-02-22 18:21:07";
			
			// Captured when the message is built, so a request created before login sends a null
			// st.
			st = StormAPI.Instance.sessionToken;
			osName = DeviceUtils.Instance.OSName;
		}
		
		/// <summary>
		/// Constructors chain: (method, context) runs (method), which runs the parameterless
		/// defaults first.
		/// </summary>
		public RequestMessage(string method) : this()
		{
			this.method = method;
		}
		
		public RequestMessage(string method, string context) : this(method)
		{
			ctx = context;
		}

		/// <summary>
		/// True only when ct is exactly "b"; null, empty or any other value means non-blocking.
		/// </summary>
		public bool IsBlockingCall {
			get
			{
				if (string.IsNullOrEmpty(ct))  {
					return false;
				}
				else {
					return ct.Equals("b");
				}
			}
		}
		
		public bool ContainsChangeEvents {
			get
			{
				return changeEvents != null && changeEvents.Length > 0;
			}
		}
	}
}
