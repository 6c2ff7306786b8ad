/*
 * Builds a registry from each quest task type value to the QuestTask subclass that reports it,
 * found by reflection over this assembly, then creates tasks from messages by looking up that
 * registry. InitializeQuestTasks must run before MakeQuestTask, which otherwise finds an empty
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
    internal class QuestTaskFactory
    {
        private static Dictionary<QuestTaskType, Type> _taskTypeToClassMap = new Dictionary<QuestTaskType, Type>();

        private static bool _initialized = false;
        
        public static void InitializeQuestTasks()
        {
            if(_initialized) return;
            
            Assembly assembly = Assembly.GetAssembly(typeof(QuestTaskFactory));
            Type[] allTypes = assembly.GetTypes();
            IEnumerable<Type> questTaskTypes = allTypes.Where(type => type.IsSubclassOf(typeof(QuestTask)));
            foreach(Type t in questTaskTypes)
            {
                // Each subclass needs a constructor that takes a message and a quest and accepts
                // two nulls, because an instance is built only to ask it for its type.
                QuestTask task = (QuestTask)Activator.CreateInstance(t, new object[]{ null, null });
                QuestTaskType type = (QuestTaskType)t.GetMethod("GetTaskType").Invoke(task, null);
                // If two subclasses report the same type, the one reflected last wins.
                _taskTypeToClassMap[type] = t;
            }
            _initialized = true;
        }

        public static IQuestTask MakeQuestTask(QuestTaskMessage message, IQuest quest)
        {
            QuestTaskType type = new QuestTaskType(message.taskType);
            if(!_taskTypeToClassMap.ContainsKey(type))
            {
                // An unknown type yields null rather than an exception, so callers must check the
                // result.
                return null;
            }
            Type t = _taskTypeToClassMap[type];
            return (IQuestTask)Activator.CreateInstance(t, new object[]{ message, quest });
        }
	}
}
