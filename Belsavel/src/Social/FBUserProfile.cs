/*
 * Adapts a Soomla UserProfile to IFBUserProfile, reading each property from the wrapped profile at
 * access time, so later changes to that profile show through.
 */
using Soomla.Profile;

namespace Belsavel.Social
{
    public class FBUserProfile : IFBUserProfile
    {
        private UserProfile _soomlaProfile;

        /// <summary>
        /// The profile is not checked here; a null one makes every getter except Level throw
        /// NullReferenceException.
        /// </summary>
        public FBUserProfile(UserProfile soomlaProfile)
        {
            _soomlaProfile = soomlaProfile;
        }

        public string Fbuid
        {
            get
            {
                return _soomlaProfile.ProfileId;
            }
        }

        public string Username
        {
            get
            {
                return _soomlaProfile.Username;
            }
        }

        public string FirstName
        {
            get
            {
                return _soomlaProfile.FirstName;
            }
        }

        public string LastName
        {
            get
            {
                return _soomlaProfile.LastName;
            }
        }

        public string Fullname
        {
            // Returns Username rather than joining the first and last names.
            get
            {
                return Username;
            }
        }

        public string PictureLink
        {
            get
            {
                return _soomlaProfile.AvatarLink;
            }
        }

        public string Gender
        {
            get
            {
                return _soomlaProfile.Gender;
            }
        }

        public int Level
        {
            get
            {
                // Fixed at 1 for every wrapped profile.
                return 1;
            }
        }
    }
}
