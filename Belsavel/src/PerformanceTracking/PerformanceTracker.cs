/*
 * Coordinates the FPS, load-time and connection-error components on one GameObject and turns their
 * collected data into change events. Tracking is switched at Awake from a serialized flag, and
 * again whenever a game-context update touches AppConstants. While tracking is on, TrackData is
 * subscribed to ChangeEventController.OnWillSendChangeEvents, so just before pending events go out
 * it flushes both trackers and queues one PerformanceTrackingChangeEventMessage. Load-time timers
 * are started and ended through StartTrackingKey and EndTrackingKey.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Core.AppConstants;
using Belsavel.PerformanceTracking.ChangeEvents;
using UnityEngine;


namespace Belsavel.PerformanceTracking
{
    public class PerformanceTracker : MonoBehaviour
    {
        #region Singleton

        private static PerformanceTracker _performanceTracker;
        /// <summary>
        /// Static access to the instance set in Awake. The setter also calls DontDestroyOnLoad, so
        /// the object survives scene loads.
        /// </summary>
        public static PerformanceTracker PerfTracker
        {
            get
            {
                return _performanceTracker;
            }
            set
            {
                _performanceTracker = value;
                DontDestroyOnLoad(_performanceTracker);
            }
        }

        #endregion

        #region Fields

        [SerializeField]
        private bool _enableTrackingOnAwake = default(bool);

        /// <summary>
        /// Starts false, so an initial false request skips StartTracking and StopTracking and only
        /// forwards the state to the subcomponents.
        /// </summary>
        private bool _isTrackingEnabled = false;

        // Individual Sub Components
        private FPSTracker _fpsTracker;
        private LoadTimeTracker _loadTimeTracker;
        private ConnectionErrorTracker _connectionErrorTracker;

        #endregion

        #region Lifecycle

        void Awake()
        {
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;

            // The components must be fetched before the EnablePerformanceTracking call below,
            // which forwards to them.
            _fpsTracker = gameObject.GetOrAddComponent<FPSTracker>();
            _loadTimeTracker = gameObject.GetOrAddComponent<LoadTimeTracker>();
            _connectionErrorTracker = gameObject.GetOrAddComponent<ConnectionErrorTracker>();

            // This runs before PerfTracker is assigned, so the static accessor is still unset
            // during this first enable.
            EnablePerformanceTracking(_enableTrackingOnAwake);
            PerfTracker = this;
        }

        /// <summary>
        /// Detaches both static-event handlers, because otherwise those events would keep calling
        /// into a destroyed component.
        /// </summary>
        void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            ChangeEventController.OnWillSendChangeEvents -= TrackData;
        }

        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            // Skips updates that don't include AppConstants, and waits until the shared constants
            // report that they are available.
            if (!updatedKeys.ContainsKey("AppConstants") || !Singleton<SharedConstants>.Instance.IsAvailable())
            {
                return;
            }

            // Turn On/Off Performance Tracking
            bool shouldTrackPerformance = Singleton<SharedConstants>.Instance.IsPerformanceTrackingEnabled;
            EnablePerformanceTracking(shouldTrackPerformance);
        }

        #endregion

        #region Control Switches

        public void EnablePerformanceTracking(bool enabled)
        {
            if (_isTrackingEnabled != enabled)
            {
                // Activation comes first because FPSTracker starts its sampling coroutine when
                // enabled, and Unity cannot start a coroutine on an inactive object. The
                // game-context handler stays subscribed while the object is inactive, so a later
                // AppConstants update can turn tracking back on.
                gameObject.SetActive(enabled);
                _isTrackingEnabled = enabled;

                if (enabled)
                {
                    StartTracking();
                }
                else
                {
                    StopTracking();
                }
            }

            // These calls run every time, not only on a change. FPSTracker ignores a request for
            // the state it is already in, while each false call to LoadTimeTracker clears its
            // timers and data.
            _fpsTracker.SetEnableFPSTracking(enabled);
            _loadTimeTracker.SetEnableLoadTimeTracking(enabled);
        }

        #endregion

        #region Managing Trackers To Track Data

        ////////////////////////////////////////////////////////////////////////////////////////
        /// An abstraction of timer operation interface
        ///////////////////////////////////////////////////////////////////////////////////////
        public bool StartTrackingKey(string key)
        {
            // Returns false when the load-time tracker is disabled or a timer with this key is
            // already running.
            return _loadTimeTracker.StartTimer(key);
        }
        
        public bool EndTrackingKey(string key)
        {
            // Returns false when no timer with this key is running, for example after cleanup has
            // removed it as timed out.
            return _loadTimeTracker.EndTimer(key);
        }

        #endregion

        #region Main Tracking

        public void StartTracking()
        {
            // Removing first means repeated calls leave exactly one subscription, since removing a
            // handler that is not attached does nothing.
            StopTracking();
            ChangeEventController.OnWillSendChangeEvents += TrackData;
        }

        public void StopTracking()
        {
            ChangeEventController.OnWillSendChangeEvents -= TrackData;
        }

        private bool CanTrackData()
        {
            // True when either tracker holds data, so an event is queued even when only one of
            // them has something to send.
            return (_fpsTracker.HasData() || _loadTimeTracker.HasData());
        }

        void TrackData() // Called right before the pending change events are sent
        {
            if (!CanTrackData())
            {
                return;
            }

            // Flushing resets both trackers, so each sample is sent only once. fpsData is null
            // when no FPS samples were taken, and loadTimeData can be an empty array.
            FPSSampleMessage fpsData = _fpsTracker.FlushData();
            LoadTimeEventMessage[] loadTimeData = _loadTimeTracker.FlushData();

            PerformanceTrackingChangeEventMessage data = new PerformanceTrackingChangeEventMessage(fpsData, loadTimeData);
            // This adds the change event to a queue to be consumed when the network can send requests out
            Singleton<ChangeEventController>.Instance.AddChangeEvent(data);
        }

        #endregion
    }
}
