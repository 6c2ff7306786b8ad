/*
 * Describes a completed puzzle level as an event that quest code can match by key and value. The
 * constructor with arguments records the level id and the star count under two criterion keys. The
 * parameterless constructor leaves the list empty; GetSharedEvent uses it once to build a shared
 * instance. Every instance reports the identifier CompleteLevel.
 */
using Belsavel.Core;
using System.Collections.Generic;

namespace Belsavel.Events
{
    class CompletePuzzleLevelEvent : IEvent, IKeyValueMatchableHolder
    {
        private static CompletePuzzleLevelEvent _sharedEvent;
        private static object _lock = new object();

        private List<KeyValueMatchable> _matchables = new List<KeyValueMatchable>();

        List<KeyValueMatchable> IKeyValueMatchableHolder.Matchables { get { return _matchables; } }

        #region Constructors

        public CompletePuzzleLevelEvent()
        {
        }

        public CompletePuzzleLevelEvent(string levelId, int stars, int score)
        {
            _matchables.Add(new KeyValueMatchable("QuestCriterionMessage.name", levelId));
            _matchables.Add(new KeyValueMatchable("QuestCriterionMessage.rating", stars));
        }
        #endregion

        public static CompletePuzzleLevelEvent GetSharedEvent()
        {
            // Double-checked locking: the outer check skips the lock once the instance exists, and
            // the inner check stops two threads from each creating one.
            if (_sharedEvent == null)
            {
                lock (_lock)
                {
                    if (_sharedEvent == null)
                    {
                        _sharedEvent = new CompletePuzzleLevelEvent();
                    }
                }
            }
            return _sharedEvent;
        }

        public string GetEventIdentifier()
        {
            return "CompleteLevel";
        }

    }  
}
