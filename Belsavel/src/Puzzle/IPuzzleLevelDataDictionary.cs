/*
 * A level catalog: all level ids, plus the furthest levels and unlock checks, both based on a
 * progress dictionary.
 */
using System.Collections.Generic;

namespace Belsavel.Puzzle
{
	public interface IPuzzleLevelDataDictionary
	{
		List<int> AllLevelIds();
		List<int> FurthestLevels (IPuzzleLevelProgressDictionary levelProgress);
		bool IsUnlocked (int levelId, IPuzzleLevelProgressDictionary levelProgress);
	}
}
