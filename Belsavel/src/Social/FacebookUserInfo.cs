/*
 * Wraps the stored Facebook user info message and exposes its HUD button dismiss time.
 */
using Belsavel.Core.Protobuf;
using ProtoBuf;

using Belsavel.Core;

namespace Belsavel.Social
{
        public class FacebookUserInfo : GameContextModel<FacebookUserInfoMessage, FacebookUserInfo>
        {
                // Accessors

                public long FBHUDDismissTime
                {
                        // With no loaded data this returns 0, the same as a stored zero time.
                        get { return (Data == null ? 0 : Data.hudButtonDismissTime); }
                }
                
        }
}
