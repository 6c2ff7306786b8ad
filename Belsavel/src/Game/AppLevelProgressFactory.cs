using Belsavel.Levels;

namespace Belsavel.Game
{
	/// <summary>
	/// Makes the game's progress record for a level played for the first time.
	/// </summary>
	public class AppLevelProgressFactory : ILevelProgressFactory
	{
		public ILevelProgressMessage MakeLevelProgress()
		{
			AppLevelProgressMessage progress = new AppLevelProgressMessage();
			progress.levelProgress = new LevelProgressMessage();
			return progress;
		}
	}
}
