/*
 * Holds the array of menu ad entries together with the animation settings sent with them: a frame
 * list, a per-frame interval and a repeat delay, as protobuf fields 1 to 4.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using ProtoBuf;


namespace Belsavel.Ads
{
    [Serializable]
    [ProtoContract]
    public class PromotionAdMenuMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public PromotionAdMenuItemMessage[] ads;

        [ProtoMember(2)]
        public int animationRepeatDelay;
    
        [ProtoMember(3)]
        public float nextFrameInterval;
    
        [ProtoMember(4)]
        public string[] animationFrames;

        public PromotionAdMenuMessage()
        {}
    }
}
