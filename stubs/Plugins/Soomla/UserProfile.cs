// Stand-in for Soomla Profile's UserProfile, the signed-in social profile as Social/FBUserProfile.cs reads
// it. A local profile is made with the constructor.
namespace Soomla.Profile
{
	public class UserProfile
	{
		public UserProfile(string profileId, string username, string firstName, string lastName, string avatarLink, string gender) {
			ProfileId = profileId;
			Username = username;
			FirstName = firstName;
			LastName = lastName;
			AvatarLink = avatarLink;
			Gender = gender;
		}

		public string ProfileId { get; private set; }
		public string Username { get; private set; }
		public string FirstName { get; private set; }
		public string LastName { get; private set; }
		public string AvatarLink { get; private set; }
		public string Gender { get; private set; }
	}
}
