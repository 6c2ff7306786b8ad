/*
 * Level progress keyed by level id: lookup, an existence check, score and star updates, and
 * unlocking from level data. It has a settable factory for progress messages.
 */
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	public interface IPuzzleLevelProgressDictionary
	{
		ILevelProgressFactory LevelProgressFactory { get; set; }
		ILevelProgressMessage LevelProgressForLevel (int levelId);
		bool HasProgress (int levelId);
		void UpdateLevelProgressForLevel (int levelId, int score, int stars);
		void UnlockLevels (IPuzzleLevelDataDictionary levelDatas);
	}
}
