/*
 * Holds the Facebook image size keywords as string constants, including which one counts as the
 * default.
 */
using UnityEngine;

namespace Belsavel.Social
{ 
	/// <summary>
	/// Facebook image size constants class.
	/// </summary>
	public class FacebookImageSizeConstants
	{
		public const string kFacebookImageSizeLarge = "large";
		public const string kFacebookImageSizeNormal = "normal";
		public const string kFacebookImageSizeSmall = "small";
		public const string kFacebookImageSizeAlbum = "album";
		public const string kFacebookImageSizeSquare = "square";
		/// <summary>
		/// The default holds the same text as the square constant but does not refer to it, so
		/// changing one leaves the other.
		/// </summary>
		public const string kFacebookDefaultImageSize = "square";
	}
}
