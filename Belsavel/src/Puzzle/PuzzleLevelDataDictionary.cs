using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Levels;

namespace Belsavel.Puzzle
{
	/// <summary>
	/// The levels of the world map, from the "LevelDatas" game-context entry: every value is a level's
	/// data (ILevelDataMessage), keyed by level id. A level is unlocked when it has no parents, or when
	/// the player has progress on one of its parents.
	/// </summary>
	public class PuzzleLevelDataDictionary : GameContextModel<LevelDataDictionaryMessage, PuzzleLevelDataDictionary>, IPuzzleLevelDataDictionary
	{
		public LevelDataMessage LevelDataForLevel(int levelId)
		{
			object o;
			if (Data == null || !Data.data.TryGetValue(levelId, out o)) {
				return null;
			}
			ILevelDataMessage levelData = o as ILevelDataMessage;
			return levelData == null ? null : levelData.LevelData;
		}

		public List<int> AllLevelIds()
		{
			List<int> levelIds = Data == null ? new List<int>() : new List<int>(Data.data.Keys);
			levelIds.Sort();
			return levelIds;
		}

		/// <summary>
		/// The unlocked levels the player has not played yet, lowest id first; once every unlocked level
		/// has progress, the played levels that have no played child.
		/// </summary>
		public List<int> FurthestLevels(IPuzzleLevelProgressDictionary levelProgress)
		{
			List<int> unplayed = new List<int>();
			List<int> lastPlayed = new List<int>();
			foreach (int levelId in AllLevelIds()) {
				if (levelProgress.HasProgress(levelId)) {
					LevelDataMessage levelData = LevelDataForLevel(levelId);
					bool childPlayed = false;
					if (levelData != null && levelData.childIds != null) {
						foreach (int childId in levelData.childIds) {
							childPlayed |= levelProgress.HasProgress(childId);
						}
					}
					if (!childPlayed) {
						lastPlayed.Add(levelId);
					}
				}
				else if (IsUnlocked(levelId, levelProgress)) {
					unplayed.Add(levelId);
				}
			}
			return unplayed.Count > 0 ? unplayed : lastPlayed;
		}

		public bool IsUnlocked(int levelId, IPuzzleLevelProgressDictionary levelProgress)
		{
			LevelDataMessage levelData = LevelDataForLevel(levelId);
			if (levelData == null) {
				return false;
			}
			if (levelData.parentIds == null || levelData.parentIds.Count == 0 || levelProgress.HasProgress(levelId)) {
				return true;
			}
			foreach (int parentId in levelData.parentIds) {
				if (levelProgress.HasProgress(parentId)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The region ids of every page and the level ids of every region, each list in id order.
		/// </summary>
		public void LevelHierarchy(out Dictionary<int, List<int>> pageRegionIds, out Dictionary<int, List<int>> regionLevelIds)
		{
			pageRegionIds = new Dictionary<int, List<int>>();
			regionLevelIds = new Dictionary<int, List<int>>();
			foreach (int levelId in AllLevelIds()) {
				LevelDataMessage levelData = LevelDataForLevel(levelId);
				if (levelData == null) {
					continue;
				}
				List<int> regionIds;
				if (!pageRegionIds.TryGetValue(levelData.pageId, out regionIds)) {
					regionIds = new List<int>();
					pageRegionIds.Add(levelData.pageId, regionIds);
				}
				if (!regionIds.Contains(levelData.regionId)) {
					regionIds.Add(levelData.regionId);
					regionIds.Sort();
				}
				List<int> levelIds;
				if (!regionLevelIds.TryGetValue(levelData.regionId, out levelIds)) {
					levelIds = new List<int>();
					regionLevelIds.Add(levelData.regionId, levelIds);
				}
				levelIds.Add(levelId);
			}
		}
	}
}
