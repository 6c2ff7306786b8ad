/*
 * Compile-time defaults for app configuration: build environment, game name and brand, app and
 * content version strings, content directory path, and a starting points value of zero.
 */
namespace Belsavel.Core.Initialization
{
    public static class AppConfigDefaults
	{
	    public const AppConfig.BuildEnvironment DEFAULT_ENVIRONMENT = AppConfig.BuildEnvironment.PROD;

	    public const string DEFAULT_GAME_NAME = "icecream";

	    public const AppConfig.Brand DEFAULT_GAME_BRAND = AppConfig.Brand.BELSAVEL_STUDIOS;

	    /// <summary>
	    /// This is a const, so its value is copied into each caller at compile time. Changing it
	    /// requires those callers to be rebuilt.
	    /// </summary>
	    public const string DEFAULT_VERSION = "1.2.8";

	    public const string DEFAULT_CONTENT_VERSION = "1.2";

	    public const string DEFAULT_CONTENT_DIRECTORY = "Assets/Resources/Content";

	    public const int DEFAULT_POINTS = 0;
	}
}
