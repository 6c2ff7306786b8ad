namespace Belsavel.Core
{
	/// <summary>
	/// Fixed numbers shared by the game.
	/// </summary>
	public static class Constants
	{
		public const int SECONDS_IN_A_DAY = 24 * 60 * 60;
	}
}
