/*
 * Wraps the serialized array of dialog ads and exposes only its first entry; FirstAd returns null
 * when the array is missing or has no elements.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;


namespace Belsavel.Ads
{
    [Serializable]
    [ProtoContract]
    public class PromotionAdDialogMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        private PromotionAdDialogItemMessage[] ads;

        public PromotionAdDialogMessage()
        {}

        public PromotionAdDialogItemMessage FirstAd
        {
            get
            {
                if (this.ads == null || this.ads.Length == 0)
                {
                    return null;
                }
                return this.ads[0];
            }
        }
    }
}
