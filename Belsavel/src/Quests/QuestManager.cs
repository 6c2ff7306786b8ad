/*
 * Tracks quests by id and sorts them into active and completed maps once user info is available.
 * The expected order is Initialize, then PreQuestMapUpdate, AddQuestToMap for each quest, and
 * PostQuestMapUpdate. Quests and tasks report back through QuestTaskProgress, QuestStarted and
 * QuestComplete. These queue change event messages, update QuestProgressDictionary and raise the
 * static events. Completion runs one frame later and starts any child quests that can start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Belsavel.Quests;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core;

namespace Belsavel.Quests
{
[Serializable]
public class QuestManager : Singleton<QuestManager>
{
	public delegate void QuestTaskDelegate(IQuestTask task);
	/// <summary>
	/// The empty delegates let these events be raised with no subscribers without a null check.
	/// </summary>
	public static event QuestTaskDelegate OnQuestTaskProgress = delegate(IQuestTask a){ };
	public static event QuestTaskDelegate OnQuestTaskComplete = delegate(IQuestTask a){ };
	
	public delegate void QuestDelegate(IQuest quest);
	public static event QuestDelegate OnQuestStarted = delegate(IQuest a){ };
	public static event QuestDelegate OnQuestComplete = delegate(IQuest a){ };
	
	Dictionary<int, IQuest> _completedQuests;
	
	Dictionary<int, IQuest> _activeQuests;
	
	public Dictionary<int, IQuest> QuestMap {get;set;}
	
	/// <summary>
	/// The lookup methods read these maps directly, so this must run before them.
	/// </summary>
	public void Initialize () {
		QuestTaskFactory.InitializeQuestTasks();
		QuestMap = new Dictionary<int, IQuest>();
		_completedQuests = new Dictionary<int, IQuest>();
		_activeQuests = new Dictionary<int, IQuest>();
	}
	
	// use this to prepopulate the map with quests, use AddQuestToMap, not QuestMap directly.
	public void PreQuestMapUpdate() {
		// Active and completed maps keep the quests from the previous load until
		// PostQuestMapUpdate resets them.
		QuestMap = new Dictionary<int, IQuest>();
	}

	public void PostQuestMapUpdate() {
		// If user info is not available, the sorting is skipped and the active and completed maps
		// keep their earlier contents.
		if (ReadyForQuests()) {
			ResetQuestMaps();
		}
	}
	
	bool ReadyForQuests() {
		return Singleton<UserInfo>.Instance.IsAvailable();	
	}

	public IQuest LoadQuestById(int questId)
	{
		if (QuestMap.ContainsKey(questId)) {
			return QuestMap[questId];
		}
		return null;
	}
	
	/// <summary>
	/// Every tracked quest is stopped before its map is cleared, so quests from a previous load
	/// stop running; a null map is created instead.
	/// </summary>
	void CleanUpQuestMaps()
	{
		if(_completedQuests != null){
			foreach(var pair in _completedQuests)
			{
				IQuest quest = pair.Value;
				quest.Stop();
			}
			_completedQuests.Clear();
		}
		else { 
			_completedQuests = new Dictionary<int, IQuest>();
		}
	
		if(_activeQuests != null){
			foreach(var pair in _activeQuests)
			{
				IQuest quest = pair.Value;
				quest.Stop();
			}
			_activeQuests.Clear();
		} else { 
			_activeQuests = new Dictionary<int, IQuest>();
		}
	}
	
	void ResetQuestMaps()
	{
		CleanUpQuestMaps();
		foreach(var pair in QuestMap)
		{
			int questId = pair.Key;
			IQuest quest = pair.Value;
			// Incomplete quests that cannot start yet go into neither map, though
			// DelayedQuestComplete may later start them as children.
			if(quest.IsComplete){
				_completedQuests[questId] = quest;
			} else if(quest.CanStart()) {
				_activeQuests[questId] = quest;
				quest.Start();
			} 
		}
	}	
	
	public void AddQuestToMap(IQuest quest)
	{
		QuestMap[quest.Id] = quest;
	}
	
	public Dictionary<int, IQuest> GetActiveQuests()
	{
		return _activeQuests;
	}
	
	public Dictionary<int, IQuest> GetCompletedQuests()
	{
		return _completedQuests;
	}
	
	public bool IsActiveQuest(int questId)
	{
		// A quest that is still in the active map but has expired counts as inactive.
		return _activeQuests.ContainsKey(questId) && !_activeQuests[questId].IsExpired;
	}
	
	public bool SkipQuestTask(int questId, int taskId)
	{
		// The indexer throws KeyNotFoundException for an unknown quest id.
		var quest = QuestMap[questId];
		var task = quest.GetTaskWithIndex(taskId);
		
		if (task.Skip()) {
			quest.Touch();
			
			return true;
		}

		return false;
	}
	
	public void QuestTaskProgress(IQuestTask task)
	{
		// The event is queued before the map check, so progress for an unmapped quest is still
		// sent but raises no event.
		if(task.ShouldSendChangeEventOnProgress()) {
			QuestTaskChangeEventMessage ce = new QuestTaskChangeEventMessage (task.QuestId, task.GetProgress(), task.TaskIndex, task.GetTaskType().GetIntValue());
			Singleton<ChangeEventController>.Instance.AddChangeEvent(ce);
		}
		
		if (!QuestMap.ContainsKey(task.QuestId)) {
			return;
		}

		IQuest quest = QuestMap[task.QuestId];
		quest.Touch();
		
		OnQuestTaskProgress(task);
	}

	public void QuestTaskComplete(IQuestTask task)
	{
		OnQuestTaskComplete(task);
	}
	
	public void QuestStarted(IQuest quest)
	{
		var questId = quest.Id;

		// Only a quest with no recorded progress is treated as newly started.
		if (Singleton<QuestProgressDictionary>.Instance.GetProgressForQuest(questId) == null) {
			StartQuestChangeEventMessage ce = new StartQuestChangeEventMessage(questId);
			Singleton<ChangeEventController>.Instance.AddChangeEvent(ce);
			Singleton<QuestProgressDictionary>.Instance.StartQuest(questId);
			
			foreach (var task in quest.Tasks) {
				// Syncing before updating lets a task complete at once from progress that was
				// already recorded.
				task.SyncProgress();
				task.UpdateProgressAndCompleteIfNeeded();
			}

			quest.Touch();

			OnQuestStarted(quest);
		}
	}
	
	public void QuestComplete(IQuest quest)
	{
		StartCoroutine (DelayedQuestComplete(quest));
	}
	
	IEnumerator DelayedQuestComplete(IQuest quest) {
		// Yielding null resumes the coroutine on the next frame.
		yield return null;
		
		_activeQuests.Remove(quest.Id);
		// A repeated completion only removes the quest from the active map and sends no second
		// change event.
		if(_completedQuests.ContainsKey(quest.Id))
		{
			yield break;
		}

		QuestCompleteChangeEventMessage ce = new QuestCompleteChangeEventMessage (quest.Id);
		Singleton<ChangeEventController>.Instance.AddChangeEvent(ce);

		_completedQuests.Add(quest.Id,quest);
		Singleton<QuestProgressDictionary>.Instance.CompleteQuest(quest.Id);

		if(quest.GetData().childIds != null) {
			foreach(var childId in quest.GetData().childIds) {
				if (QuestMap.ContainsKey(childId)) {
					var child = QuestMap[childId];
					if(child.CanStart()) {
						_activeQuests[childId] = child;
						child.Start();
					}
				}
			}
		}
		
		// The quest's own hook runs before the event subscribers.
		quest.OnQuestCompleted();
		OnQuestComplete(quest);
	}
}
}
