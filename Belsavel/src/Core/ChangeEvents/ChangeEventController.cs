using System.Collections.Generic;
using System;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Core.ChangeEvents;
using Belsavel.Loot;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
    /// <summary>
    /// Keeps the player's change events in two version-numbered queues: ChangeEvents holds events
    /// not yet sent, and PendingChangeEvents holds the batch currently in flight.
    /// </summary>
    public class ChangeEventController : Singleton<ChangeEventController>
    {
        #pragma warning disable 0067

        public static event StormAPI.APIRequestCallback OnSyncError = (request, response) => { };
        public static event Action OnWillSendChangeEvents = () => { };

        #pragma warning restore 0067

        public float changeEventTimerInterval = 20.0f;
        public GameContextController gameContext;
        public bool cantSendOnTimer = false;
        public OfflineCacheUpdateMode offlineCacheUpdateMode;
        public List<IChangeEventPreCommitHook> preSubmitHooks;

        private ProtobufCache<ChangeEventMessageList> _changeEventCache;
        private bool _hasBeenInitialized;
        private bool _hasLoggedIn ;
        private float _lastSendChangeEventTime;
        private GameContextObserver _observer;

        public enum OfflineCacheUpdateMode
        {
            /// <summary>
            /// When a change is added, it's immediately written to disk. This should be the default setting (safer), but may negatively
            /// affect performance if a lot of changes are added at once, as the file will be written to disk each time (which is an expensive operation)
            /// </summary>
            UpdateOnAdd,

            /// <summary>
            /// When a change is added, it's kept in memory until FlushChanges() is called (which will also send the changes to the server). If this
            /// setting is used, MAKE SURE TO CALL FlushChanges() at the appropriate time or you WILL lose user progress.
            /// </summary>
            UpdateOnFlush,
        }

        public ChangeEventQueue ChangeEvents
        {
            get; private set;
        }

        /// <summary>
        /// It is non-empty only between a piggyback and the success or error handler, and no new
        /// batch is taken while it holds events.
        /// </summary>
        public ChangeEventQueue PendingChangeEvents
        {
            get; private set;
        }


        private string CachePath
        {
            get { return UnityEngine.Application.persistentDataPath + "/changeEvents.pb"; }
        }

        private void Awake()
        {
            if (this.gameContext == null)
            {
                Debug.LogWarning("Game Context not attached to Change Event Controller", this);
                return;
            }

            _observer = gameObject.AddComponent<GameContextObserver>();
            // The observer waits for the first ChangeEventVersion from the game context.
            // GameContextUpdated then seeds the queues from it and destroys the observer.
            _observer.propertyName = "ChangeEventVersion";
            _observer.provider = this.gameContext;
            _observer.Subscribe();

            // Until the server version arrives, numbering starts at 1.
            ChangeEvents = new ChangeEventQueue(1);
            PendingChangeEvents = new ChangeEventQueue(1);


            _changeEventCache = new ProtobufCache<ChangeEventMessageList>(this.CachePath);
            preSubmitHooks = new List<IChangeEventPreCommitHook>();

            // Global static event handlers set to remain alive until the game closes
            GameContextController.OnGameContextUpdatedFromServer += this.GameContextUpdatedFromServer;
            StormAPI.OnAPIRequestSuccess += this.HandleAPIRequestSuccess;
            StormAPI.OnAPIRequestError += this.HandleAPIRequestError;
            LoginController.OnLoginSuccess += this.HandleLoginRequestSuccess;
        }

        private void Update()
        {
            SendChangeEventOnTimerInterval();
        }

        protected override void OnDestroy()
        {
            GameContextController.OnGameContextUpdatedFromServer -= this.GameContextUpdatedFromServer;
            StormAPI.OnAPIRequestSuccess -= this.HandleAPIRequestSuccess;
            StormAPI.OnAPIRequestError -= this.HandleAPIRequestError;
            LoginController.OnLoginSuccess -= this.HandleLoginRequestSuccess;

            // The unsent and in-flight events are written to disk on teardown so they can be
            // restored on the next launch.
            this.CacheChangeEvents();

            base.OnDestroy();
        }

        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                // The events are written to disk before the flush, because the app may be killed
                // while it is paused.
                this.CacheChangeEvents();
                this.FlushChangeEvents();
            }
        }

        /// <summary>
        /// After post processing a change event, add it to this controller. If destinedForServer is
        /// true (default value), then it will eventually be sent to the server for processing. Else,
        /// it will not be sent to the server. This is useful for debugging / testing.
        /// </summary>
        public void AddChangeEvent(IChangeEvent changeEvent)
        {
            // Each hook receives the output of the previous hook, in list order, together with the
            // version the event is about to get.
            IChangeEvent updatedChangeEvent = changeEvent;
            foreach (IChangeEventPreCommitHook hook in preSubmitHooks)
            {
            	updatedChangeEvent = hook.EditChangeEventBeforeSubmit(updatedChangeEvent,
                                                                      this.ChangeEvents.NextChangeEventVersion);
            }
            this.ChangeEvents.AddChangeEvent(updatedChangeEvent);
            // The event's version is stamped by the queue in AddChangeEvent, so it can be reported
            // to the game context only after that call.
            gameContext.UpdateChangeEventVersion(updatedChangeEvent.ChangeEventMessage.version);
            if (offlineCacheUpdateMode == OfflineCacheUpdateMode.UpdateOnAdd)
            {
            	gameContext.SaveUserToOfflineCache();
	            this.CacheChangeEvents();
            }
        }

        public void PiggybackChangeEventsOntoRequestMessage<T>(T requestMessage) where T : IAPIRequest
        {
            // The timer resets even when nothing gets attached, which pushes back the next timed
            // flush.
            _lastSendChangeEventTime = Time.time;

            // If a batch is already in flight, nothing is attached; sending it again would
            // duplicate versions on the server.
            if (this.ChangeEvents.IsEmpty || !this.PendingChangeEvents.IsEmpty)
            {
                return;
            }

            if (!requestMessage.RequestMessage.IsBlockingCall)
            {
                return;
            }

            OnWillSendChangeEvents();

            // The unsent events become the in-flight batch. The new queue continues numbering from
            // the next version, so events added later do not reuse a version.
            this.PendingChangeEvents = new ChangeEventQueue(this.ChangeEvents);
            this.ChangeEvents = new ChangeEventQueue(this.ChangeEvents.NextChangeEventVersion);

            requestMessage.RequestMessage.changeEvents = this.PendingChangeEvents.GetSelfDescribedMessageList();
        }

        public void CacheChangeEvents()
        {
            // Until the queues have been seeded from a server or cached version, their bases are
            // placeholders, so nothing is written.
            if (!_hasBeenInitialized)
            {
                return;
            }

            // Pending events come first, then unsent ones, so the file keeps version order.
            // AddEventsFromQueue restamps them consecutively from the base of the first queue that
            // holds events (an empty pending queue may still have an older base).
            var allChanges = new ChangeEventQueue(this.PendingChangeEvents.IsEmpty ? this.ChangeEvents.BaseChangeEventVersion : this.PendingChangeEvents.BaseChangeEventVersion);
            allChanges.AddEventsFromQueue(this.PendingChangeEvents);
            allChanges.AddEventsFromQueue(this.ChangeEvents);

            var changeList = new ChangeEventMessageList(allChanges.ToArray());
            _changeEventCache.WriteToCache(changeList);
        }

        public void RestoreCachedChangeEvents()
        {
            if (!_changeEventCache.CacheExists())
            {
                return;
            }

            var changeList = _changeEventCache.ReadFromCache();
            if (changeList != null)
            {
                var changeEventList = changeList.GetChangeEventList();
                if (changeEventList.Length > 0)
                {
                    // The first cached version becomes the base, and the events keep their stored
                    // versions as they are added.
                    this.ResetQueuesWithChangeEventVersion(changeEventList[0].ChangeEventMessage.version);

                    uint maxVersion = 0;
                    foreach (var change in changeEventList)
                    {
                        this.ChangeEvents.AddChangeEventWithoutVersionChange(change);
                        // The loop keeps the last version, not the largest one; the two match only
                        // while the cached file is in order.
                        maxVersion = change.ChangeEventMessage.version;
                    }

                    gameContext.UpdateChangeEventVersion(maxVersion);
                }
            }

            // The cache is deleted after it is read, even when it held no events.
            this.ClearChangeEventCache();
        }

        public void ClearChangeEventCache()
        {
            if (_changeEventCache.CacheExists())
            {
                _changeEventCache.DeleteCache();
            }
        }

        public void HandleAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            // The request that carried the in-flight batch settles it; others leave it in flight.
            if (!request.RequestMessage.ContainsChangeEvents)
            {
                return;
            }
            this.ResetPendingChangeEvents();
        }

        public void HandleAPIRequestError(IAPIRequest request, ResponseMessage response)
        {
            // IsBlockingCall -- only blocking calls will pass along change events
            var isSyncError = response.ErrorMessage.errorType == ErrorMessage.ErrorType.CallResultError && request.RequestMessage.IsBlockingCall;
            if (isSyncError)
            {
                // sync error
                var gameContextMessage = ProtobufMessage.Deserialize<GameContextMessage>(response.gameContext);
                // On a sync error the server's version wins and every local unsent and in-flight
                // event is discarded.
                this.ResetQueuesWithServerChangeEventVersion(gameContextMessage.ChangeEventVersion);
                Debug.LogWarning("TODO: Sync Error Dialog");
                OnSyncError(request, response);
            }
            else if (request.RequestMessage.ContainsChangeEvents)
            {
                // Any other error puts the in-flight events back in front of the unsent ones so
                // they are sent again.
                this.RequeuePendingEventsBeforeLastRequest();
            }
        }

        public void HandleLoginRequestSuccess(IAPIRequest request, ResponseMessage response)
        {
            _hasLoggedIn = true;
            _lastSendChangeEventTime = Time.time;
        }

        private void RequeuePendingEventsBeforeLastRequest()
        {
            var originalChanges = new ChangeEventQueue(this.ChangeEvents);

            // The unsent events are renumbered to follow the in-flight ones. For example, pending
            // v5 to v6 and unsent v7 give v5 to v7 again, while unsent v7 to v8 added after a base
            // of 7 keep their order.
            this.ChangeEvents = new ChangeEventQueue(this.PendingChangeEvents);
            this.ChangeEvents.AddEventsFromQueue(originalChanges);

            this.ResetPendingChangeEvents();
        }

        private void ResetPendingChangeEvents()
        {
            this.PendingChangeEvents = new ChangeEventQueue(this.ChangeEvents.BaseChangeEventVersion);

            // The version reported to the game context is the one just below the first unsent
            // event, for example base 7 gives 6.
            gameContext.UpdateChangeEventVersion(this.ChangeEvents.BaseChangeEventVersion - 1);
        }

        private void GameContextUpdated(GameContextObserver.GameContextUpdatedArgs args)
        {
            var serverChangeEventVersion = (uint)args.value;
            ResetQueuesWithServerChangeEventVersion(serverChangeEventVersion);

            Destroy(_observer);
            _observer = null;

            _hasBeenInitialized = true;
        }

        private void GameContextUpdatedFromServer(Dictionary<string, object> gameContextData)
        {
            if (gameContextData.ContainsKey("ChangeEventVersion"))
            {
                CheckForServerVersionMismatch((uint)(gameContextData["ChangeEventVersion"]));
            }
        }

        private void ResetQueuesWithChangeEventVersion(uint changeEventVersion)
        {
            this.PendingChangeEvents = new ChangeEventQueue(changeEventVersion);
            this.ChangeEvents = new ChangeEventQueue(changeEventVersion);
            _hasBeenInitialized = true;

        }

        private void ResetQueuesWithServerChangeEventVersion(uint serverChangeEventVersion)
        {
            // A version of 0 is ignored and the current queues are kept.
            if (serverChangeEventVersion <= 0)
            {
                return;
            }

            // The next change event to be added has version = 1 + the most recent change event (which is serverChangeEventVersion)
            ResetQueuesWithChangeEventVersion(serverChangeEventVersion + 1);
        }

        private void CheckForServerVersionMismatch(uint serverChangeEventVersion)
        {
            uint nextChangeEventVersion = serverChangeEventVersion + 1;

            // Events the server already reports as applied (version up to and including the server
            // version) are dropped from the unsent queue.
            this.ChangeEvents.DiscardChangeEventsBeforeVersion(nextChangeEventVersion);
        }

        private void SendChangeEventOnTimerInterval()
        {
            if (!_hasLoggedIn)
            {
                return;
            }

            if (cantSendOnTimer)
            {
                return;
            }

            var now = Time.time;
            if (now - _lastSendChangeEventTime > changeEventTimerInterval)
            {
                FlushChangeEvents();
            }
        }

        public void FlushChangeEvents()
        {
        	// Flush all change events to server, if there are events in queue.
            if (this.ChangeEvents.IsEmpty || !this.PendingChangeEvents.IsEmpty)
            {
                return;
            }

            // In UpdateOnFlush mode the data is saved here, even before login, because otherwise
            // it would be kept only in memory.
            if (offlineCacheUpdateMode == OfflineCacheUpdateMode.UpdateOnFlush)
            {
                gameContext.SaveUserToOfflineCache();
                this.CacheChangeEvents();
            }

            if (!_hasLoggedIn)
            {
                return;
            }

            _lastSendChangeEventTime = Time.time;

            // The events are expected to be attached by PiggybackChangeEventsOntoRequestMessage as
            // this request is built.
            StormAPI.Instance.PerformRequest<ApplyChangesMessage>();
        }

        public void DebugAddChangeEvents()
        {
            DevicePerformanceStatsChangeEventMessage stats = new DevicePerformanceStatsChangeEventMessage();
            stats.averageFrameRate = 24;
            stats.frameRateDeviation = 0;
            stats.numberOfSamples = 5;
            stats.zoomLevel = 50;

            TapOnCellChangeEventMessage cellChange = new TapOnCellChangeEventMessage(1);

            this.AddChangeEvent(cellChange);
            this.AddChangeEvent(stats);
        }

        public void DebugSubmitChangeEvents()
        {
            StormAPI.Instance.PerformRequest<ApplyChangesMessage>();
        }

        public void DebugForceSyncError()
        {
            // There is no way to trigger an intentional sync error, so a change event that is known to fail on the server is used
            SkipQuestTaskChangeEventMessage failingChangeEvent = new SkipQuestTaskChangeEventMessage(-1, -1, -1);
            this.AddChangeEvent(failingChangeEvent);

            DebugSubmitChangeEvents();
        }
    }

    [Serializable]
    public class ChangeEventQueue : System.Collections.Generic.IEnumerable<IChangeEvent>
    {
        private List<IChangeEvent> _queue;

        protected ChangeEventQueue()
        {
            _queue = new List<IChangeEvent>();
        }

        public ChangeEventQueue(uint changeEventVersion) : this()
        {
            this.BaseChangeEventVersion = changeEventVersion;
        }

        /// <summary>
        /// Copying restamps every event from the source's base, so the copied events get
        /// consecutive versions.
        /// </summary>
        public ChangeEventQueue(ChangeEventQueue otherQueue) : this(otherQueue.BaseChangeEventVersion)
        {
            if (otherQueue == null)
            {
                throw new Exception("Adding events from null queue");
            }

            this.AddEventsFromQueue(otherQueue);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public uint NextChangeEventVersion
        {
            get
            {
                if (this.IsEmpty)
                {
                    return this.BaseChangeEventVersion;
                }

                // Assumes the last event holds the highest version; this holds because
                // AddChangeEvent always stamps last + 1.
                return _queue.GetLast().ChangeEventMessage.version + 1;
            }
        }

        public uint BaseChangeEventVersion
        {
            get; private set;
        }

        public string VersionDescription
        {
            get
            {
                if (this.IsEmpty)
                {
                    return string.Format("(empty) v{0}", this.BaseChangeEventVersion);
                }

                return string.Format("v{0}-v{1}", _queue.GetFirst().ChangeEventMessage.version, _queue.GetLast().ChangeEventMessage.version);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _queue.IsEmpty();
            }
        }

        /// <summary>
        /// Assigns the next usable change event version to the change event and then adds it to the queue
        /// </summary>
        public void AddChangeEvent(IChangeEvent changeEvent)
        {
            changeEvent.ChangeEventMessage.version = this.NextChangeEventVersion;
            this.AddChangeEventWithoutVersionChange(changeEvent);
        }

        /// <summary>
        /// Adds the change to the queue without changing the change event version; should only be used if the change is known to
        /// be synced (a change event that was probably saved / restored by ChangeEventController.CacheChange / RestoreCachedChanges)
        /// </summary>
        /// <param name="changeEvent">Change event.</param>
        public void AddChangeEventWithoutVersionChange(IChangeEvent changeEvent)
        {
            _queue.Add(changeEvent);
        }

        public void AddEventsFromQueue(ChangeEventQueue otherQueue)
        {
            foreach (var changeEvent in otherQueue)
            {
                // Each event is restamped, and since the events are shared objects, the source
                // queue's events change too.
                this.AddChangeEvent(changeEvent);
            }
        }

        /// Throw out all events with version < givenVersion. This doesn't change the change event versions or add any extraneous info -- all necessary "sync" should
        /// have been to been done
        public void DiscardChangeEventsBeforeVersion(uint givenVersion)
        {
            // Events are removed from the front only, which assumes ascending versions. An emptied
            // queue takes the given version as its base.
            while (!this.IsEmpty && _queue[0].ChangeEventMessage.version < givenVersion)
            {
                _queue.RemoveAt(0);
            }

            if (this.IsEmpty)
            {
                this.BaseChangeEventVersion = givenVersion;
            }
            else
            {
                this.BaseChangeEventVersion = _queue[0].ChangeEventMessage.version;
            }
        }

        public IEnumerator<IChangeEvent> GetEnumerator()
        {
            foreach(var changeEvent in _queue)
            {
                if (changeEvent == null) {
                    // A null entry ends enumeration, so any events after a null are skipped by
                    // foreach and copies but kept by ToArray.
                    break;
                } else {
                    yield return changeEvent;
                }
            }
        }

        public SelfDescribingProtobufMessage[] GetSelfDescribedMessageList()
        {
            var messages = new SelfDescribingProtobufMessage[_queue.Count];

            for (int i = 0; i < _queue.Count; i++)
            {
                messages[i] = new SelfDescribingProtobufMessage(_queue[i]);
            }

            return messages;
        }

        public IChangeEvent[] ToArray()
        {
            return _queue.ToArray();
        }
    }
}
