/*
 * Protobuf record of a Facebook friend who plays the game, exposed through IFBUserProfile so
 * profile code can read its id, name, level and picture.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Social;
using System;

namespace Belsavel.Core.GameContext
{
    [Serializable, ProtoContract]
    public class FacebookFriendPlayingGameMessage : ProtobufMessage, IFBUserProfile
    {
        public FacebookFriendPlayingGameMessage()
        {
        }

        [ProtoMember(1)]
        public string fbuid;

        [ProtoMember(2)]
        public string fbName;

        [ProtoMember(3)]
        public int level;

        [ProtoMember(4)]
        public string profileId;

        [ProtoMember(5)]
        public bool cantSendRequest;

        [ProtoMember(6)]
        public bool cantSendGift;

#region IFBUserProfile implementation
        public string Fbuid { get { return fbuid; } }
        public string Fullname { get { return fbName; } }
        /// <summary>
        /// The picture URL is not stored; FacebookHelper builds it from fbuid on every read, always
        /// in the square size.
        /// </summary>
        public string PictureLink { get { return FacebookHelper.Instance.GraphProfilePictureUrlForFbuid(Fbuid, FacebookImageSizeConstants.kFacebookImageSizeSquare); } }
        public int Level { get { return level; } }
#endregion
    }
}
