using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
    /// <summary>
    /// The player's progress per quest id, from the game context. Starting, completing and
    /// skipping change it locally; the quest manager and the tasks send the change events. Until
    /// the entry has arrived the progress is kept in a local map.
    /// </summary>
    public class QuestProgressDictionary : GameContextModel<QuestProgressMapMessage, QuestProgressDictionary>
    {
        private QuestProgressMapMessage _localProgress;

        private Dictionary<int, QuestProgressMessage> ProgressMap
        {
            get
            {
                QuestProgressMapMessage map = Data;
                if (map == null)
                {
                    if (_localProgress == null)
                    {
                        _localProgress = new QuestProgressMapMessage();
                    }
                    map = _localProgress;
                }
                if (map.data == null)
                {
                    map.data = new Dictionary<int, QuestProgressMessage>();
                }
                return map.data;
            }
        }

        /// <summary>
        /// Null for a quest that has not been started.
        /// </summary>
        public QuestProgressMessage GetProgressForQuest(int questId)
        {
            QuestProgressMessage progress;
            return ProgressMap.TryGetValue(questId, out progress) ? progress : null;
        }

        /// <summary>
        /// Gives the quest empty progress starting now; progress already there is kept.
        /// </summary>
        public void StartQuest(int questId)
        {
            if (ProgressMap.ContainsKey(questId))
            {
                return;
            }
            QuestProgressMessage progress = new QuestProgressMessage();
            progress.startTime = TimeUtils.Now;
            ProgressMap[questId] = progress;
        }

        public void CompleteQuest(int questId)
        {
            StartQuest(questId);
            ProgressMap[questId].isComplete = true;
        }

        /// <summary>
        /// Records the task as skipped, which makes it count as complete.
        /// </summary>
        public void SkipQuestTask(IQuestTask task)
        {
            StartQuest(task.QuestId);
            QuestProgressMessage progress = ProgressMap[task.QuestId];
            if (progress.skippedTaskIds == null)
            {
                progress.skippedTaskIds = new List<int>();
            }
            if (!progress.skippedTaskIds.Contains(task.TaskIndex))
            {
                progress.skippedTaskIds.Add(task.TaskIndex);
            }
        }
    }
}
