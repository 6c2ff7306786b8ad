/*
 * Keeps a sorted list of active quests that are visible, guided or tutorial. It is rebuilt from
 * the quest manager whenever a quest starts or completes, or a game context update includes quest
 * data. Each rebuild clears and refills the same list object, so callers holding QuestList see the
 * new contents.
 */
using System.Collections.Generic;
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
    public class VisibleQuestList : Singleton<VisibleQuestList>
    {
        private List<IQuest> _questList = new List<IQuest>();

        public List<IQuest> QuestList { get { return _questList; } }

        private void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleGameContextUpdated;
            QuestManager.OnQuestComplete += OnQuestComplete;
            QuestManager.OnQuestStarted += OnQuestStarted;
            // The list is built once at creation so it is filled before any event arrives.
            UpdateQuestList();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            GameContextController.OnGameContextUpdated -= HandleGameContextUpdated;
            QuestManager.OnQuestComplete -= OnQuestComplete;
            QuestManager.OnQuestStarted -= OnQuestStarted;
        }
        
        public void SortCurrentQuestList()
        {
            _questList.Sort(QuestInterfaceComparer.QuestInterfaceCompare);
        }
        
        private void UpdateQuestList()
        {
            _questList.Clear();
            Dictionary<int, IQuest> quests = QuestManager.Instance.GetActiveQuests();
            foreach(var pair in quests)
            {
                IQuest quest = pair.Value;
                // A quest qualifies if any one of the three flags is set.
                if(quest.IsVisible || quest.IsGuided || quest.IsTutorial)
                {
                    _questList.Add(quest);
                }
            }

            SortCurrentQuestList();
        }

        private void HandleGameContextUpdated(Dictionary<string, object> keys)
        {
            // Context updates without a Quests key leave the list untouched.
            if(!keys.ContainsKey("Quests"))
            {
                return;
            }
            UpdateQuestList();
        }

        private void OnQuestComplete(IQuest quest)
        {
            UpdateQuestList();
        }

        private void OnQuestStarted(IQuest quest)
        {
            UpdateQuestList();
        }
    }
}
