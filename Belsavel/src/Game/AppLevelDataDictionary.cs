/*
 * Exposes the stored level data dictionary as an indexer keyed by level id.
 */
using Belsavel.Levels;
using Belsavel.Core;


namespace Belsavel.Game
{
	public class AppLevelDataDictionary : Belsavel.Core.GameContextModel<LevelDataDictionaryMessage, AppLevelDataDictionary>
	{
		public AppLevelDataMessage this[int levelId] {
			get {
				object o;
				// An unknown id leaves o null, so the getter returns null instead of throwing.
				Data.LevelDataDictionary.data.TryGetValue(levelId, out o);
				return (AppLevelDataMessage)o;
			}

			set {
				Data.LevelDataDictionary.data.Update(levelId, value);
			}
		}
	}
}
