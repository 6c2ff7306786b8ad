/*
 * The top-level ads payload, pairing the menu message as field 1 with the dialog message as field
 * 2; PromotionAds reads both through Data.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using ProtoBuf;


namespace Belsavel.Ads
{
    [Serializable]
    [ProtoContract]
    public class PromotionAdsMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public PromotionAdMenuMessage menu;


        [ProtoMember(2)]
        public PromotionAdDialogMessage dialog;

        public PromotionAdsMessage()
        {}
    }
}
