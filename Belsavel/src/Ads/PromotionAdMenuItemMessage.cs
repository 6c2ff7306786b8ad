/*
 * Carries one menu ad entry as protobuf fields 1 to 12: the store ids, the display texts and icon,
 * a bubble count, the app handler, and install and engagement URLs. The two store ids are kept on
 * the wire as plain strings and exposed only through typed wrapper properties.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;


namespace Belsavel.Ads
{
    [Serializable]
    [ProtoContract]
    public class PromotionAdMenuItemMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        private string type;
        
        [ProtoMember(2)]
        private string appleAppId;
        
        [ProtoMember(3)]
        private string androidAppId;

        [ProtoMember(4)]
        public string iconImageUrl;

        [ProtoMember(5)]
        public string title;
 
        [ProtoMember(6)]
        public string description;
 
        [ProtoMember(7)]
        public string installButtonText;

        [ProtoMember(8)]
        private int notificationBubble;

        // AppHandler
        [ProtoMember(9)]
        public string appHandler;

        // Install URL for iOS/Android
        [ProtoMember(10)]
        public string installUrl;

        //Egnagement URL for iOS/Android
        [ProtoMember(11)]
        private string engagementUrl;

        [ProtoMember(12)]
        private bool isBackgroundTappable;


        public PromotionAdMenuItemMessage()
        {}

        /// <summary>
        /// The getter builds a new AppleAppId from the stored string on each read, and the setter
        /// stores only its value, so the serialized field stays a plain string.
        /// </summary>
        public AppleAppId AppleAppId
        {
            get
            {
                return new AppleAppId(appleAppId);
            }

            set
            {
                appleAppId = value.value;
            }
        }

        /// <summary>
        /// Same pattern as AppleAppId: a new wrapper on each read, and only the raw string is
        /// stored.
        /// </summary>
        public AndroidAppId AndroidAppId
        {
            get
            {
                return new AndroidAppId(androidAppId);
            }

            set
            {
                androidAppId = value.value;
            }
        }
    }
}
