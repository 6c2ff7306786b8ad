using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	/// <summary>
	/// The player's progress on every level, from the puzzle user info of the "UserInfo" game-context
	/// entry: a level has progress once it has a record, made when the level is first won.
	/// </summary>
	public class PuzzleLevelProgressDictionary : GameContextModel<IPuzzleUserInfoMessage, PuzzleLevelProgressDictionary>, IPuzzleLevelProgressDictionary
	{
		public ILevelProgressFactory LevelProgressFactory { get; set; }

		private LevelProgressDictionaryMessage Progress {
			get {
				if (Data == null || Data.PuzzleUserInfo == null) {
					return null;
				}
				if (Data.PuzzleUserInfo.levelProgress == null) {
					Data.PuzzleUserInfo.levelProgress = new LevelProgressDictionaryMessage();
				}
				return Data.PuzzleUserInfo.levelProgress;
			}
		}

		public ILevelProgressMessage LevelProgressForLevel(int levelId)
		{
			object o;
			if (Progress == null || !Progress.data.TryGetValue(levelId, out o)) {
				return null;
			}
			return o as ILevelProgressMessage;
		}

		public bool HasProgress(int levelId)
		{
			return LevelProgressForLevel(levelId) != null;
		}

		/// <summary>
		/// Keeps the best score and the most stars reached; a level with no record gets one from
		/// LevelProgressFactory.
		/// </summary>
		public void UpdateLevelProgressForLevel(int levelId, int score, int stars)
		{
			if (Progress == null) {
				return;
			}
			ILevelProgressMessage progress = LevelProgressForLevel(levelId);
			if (progress == null) {
				progress = LevelProgressFactory != null ? LevelProgressFactory.MakeLevelProgress() : new LevelProgressMessage();
				Progress.data.Update(levelId, progress);
			}
			if (score > progress.LevelProgress.highScore) {
				progress.LevelProgress.highScore = score;
			}
			if (stars > progress.LevelProgress.stars) {
				progress.LevelProgress.stars = stars;
			}
		}

		/// <summary>
		/// Gives every level a record, so that all of them count as unlocked.
		/// </summary>
		public void UnlockLevels(IPuzzleLevelDataDictionary levelDatas)
		{
			foreach (int levelId in levelDatas.AllLevelIds()) {
				if (!HasProgress(levelId)) {
					UpdateLevelProgressForLevel(levelId, 0, 0);
				}
			}
		}
	}
}
