/*
 * Builds the blocking login request and fills device, locale and configuration fields at
 * construction from DeviceUtils and AppConfig. Fields the constructor does not set, such as udid,
 * uuid, hw or the third-party ones, stay null, false or 0 unless the caller assigns them before
 * sending.
 */
using UnityEngine;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Core.Initialization;

namespace Belsavel.Core.API 
{ 
	[ProtoContract]
	public class LoginMessage : ProtobufMessage, IAPIRequest, ISerializableByteArray
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string udid;
		[ProtoMember(3)]
		public string openUdid;
		[ProtoMember(4)]
		public string asid;
		[ProtoMember(5)]
		public string adid;
		[ProtoMember(6)]
		public string uuid;
		[ProtoMember(7)]
		public string idfv;
		[ProtoMember(8)]
		public string idfa;
		[ProtoMember(9)]
		public bool tefa;
		[ProtoMember(10)]
		public string advertisingId;
		[ProtoMember(11)]
		public string sr;
		[ProtoMember(12)]
		public int points;
		[ProtoMember(13)]
		public string model;
		[ProtoMember(14)]
		public string osName;
		[ProtoMember(15)]
		public string osVersion;
		[ProtoMember(16)]
		public string clientVersion;
		[ProtoMember(17)]
		public string hw;
		[ProtoMember(18)]
		public string systemDataVersion;
		[ProtoMember(19)]
		public string systemDataPatchId;
		[ProtoMember(20)]
		public bool premium;
		[ProtoMember(21)]
		public string secret;
		[ProtoMember(22)]
		public string refId;
		[ProtoMember(23)]
		public string source;
		[ProtoMember(24)]
		public string loc;
		[ProtoMember(25)]
		public string lang;
		[ProtoMember(26)]
		public string m;
		[ProtoMember(27)]
		public string fbAttributionId;
		[ProtoMember(28)]
		public int bv;
		[ProtoMember(29)]
		public string profileId;
		[ProtoMember(30)]
		public string thirdPartyId;
		[ProtoMember(31)]
		public string thirdPartyToken;
		[ProtoMember(32)]
		public string q;

		public LoginMessage() : base()
		{ 
			RequestMessage = new RequestMessage("login");
			RequestMessage.ct = "b";
			
			// Copies cv, which the RequestMessage constructor just took from AppConfig's Version,
			// so the version appears in both places.
			clientVersion = RequestMessage.cv;
			asid = DeviceUtils.Instance.Asid;
			adid = DeviceUtils.Instance.Adid;
			loc = DeviceUtils.Instance.LocaleCode;
			
			idfa = DeviceUtils.Instance.Idfa;
			idfv = DeviceUtils.Instance.Idfv;
			advertisingId = DeviceUtils.Instance.AdvertisingId;
			
			// On other devices source stays null, so protobuf-net omits field 23 entirely.
			if (DeviceUtils.Instance.IsAmazonDevice)
			{
				source = "amazon";
			}
			
			// Always true for every login built here.
			premium = true;
			
			// Read at construction, so the value reflects AppConfig when the message is created,
			// not when it is sent.
			points = AppConfig.Instance.Points;
			
			osVersion = DeviceUtils.Instance.OSVersion;
			lang = DeviceUtils.Instance.LanguageCode;
			osName = DeviceUtils.Instance.OSName;
			model = DeviceUtils.Instance.Model;
			
			//sr hard coded for now
			sr = "320_568";
		}
	}
}
