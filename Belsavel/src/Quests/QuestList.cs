using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
	/// <summary>
	/// The quest definitions from the game context ("Quests"). Each time they or the player's quest
	/// progress arrive, the QuestManager's map is rebuilt from them, which restarts the quests the
	/// player can do.
	/// </summary>
	public class QuestList : GameContextModel<QuestDictionaryMessage, QuestList>
	{
		public const string QUEST_PROGRESS_GAME_CONTEXT_MODEL_KEY = "QuestProgressDictionary";

		private List<Quest> _quests = new List<Quest>();

		/// <summary>
		/// The manager is ready before any update, which the level listener may hand on first.
		/// </summary>
		private void Awake()
		{
			QuestManager.Instance.Initialize();
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}

		/// <summary>
		/// The quests made here stop listening to the game's events with the model.
		/// </summary>
		protected override void OnDestroy()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			foreach (Quest quest in _quests) {
				quest.Stop();
			}
			base.OnDestroy();
		}

		private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (Data == null) {
				return;
			}
			if (updatedKeys.ContainsKey(propertyName) || updatedKeys.ContainsKey(QUEST_PROGRESS_GAME_CONTEXT_MODEL_KEY)) {
				UpdateQuestMap();
			}
		}

		private void UpdateQuestMap()
		{
			QuestManager manager = QuestManager.Instance;
			manager.PreQuestMapUpdate();
			_quests.Clear();
			if (Data.data != null) {
				foreach (QuestMessage questMessage in Data.data.Values) {
					Quest quest = new Quest(questMessage);
					_quests.Add(quest);
					manager.AddQuestToMap(quest);
				}
			}
			manager.PostQuestMapUpdate();
		}
	}
}
