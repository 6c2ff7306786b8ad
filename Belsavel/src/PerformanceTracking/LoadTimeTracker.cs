using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Belsavel.PerformanceTracking.ChangeEvents;
using System.Diagnostics;
using Belsavel.Core;

namespace Belsavel.PerformanceTracking 
{
    /// <summary>
    /// Measures named load durations with stopwatches. Timers still running after
    /// maxLoadTrackingTime are reported as timed out.
    /// </summary>
    public class LoadTimeTracker : MonoBehaviour 
    {
        #region Constants

        private const float kMinTimerCleanup = 10f;
        /// <summary>
        /// Time budget in game seconds for one cleanup scan. Timers left unchecked wait for the
        /// next pass.
        /// </summary>
        private const float cleanupTime = .1f; // max time to spend on one cleanup pass

        #endregion

        #region Fields

        [Tooltip("Unit: Seconds")]
        public float maxLoadTrackingTime = 60f;

        private Dictionary<string, Stopwatch> _timers = new Dictionary<string, Stopwatch>();

        private bool _cleaningTimers = false;

        [ReadOnly, SerializeField]
        private List<LoadTimeEventMessage> _loadTimeData = new List<LoadTimeEventMessage>();

        #endregion

        #region Main Functions

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Sets whether or not we should be tracking load time.
        ///////////////////////////////////////////////////////////////////////////////////////
        public void SetEnableLoadTimeTracking(bool enabled)
        {
            // Disabling drops all running timers and any data not yet flushed.
            if (!enabled) 
            {
                StopLoadTimeTracking();
            }

            // CanStartTimer checks isActiveAndEnabled, so a disabled tracker refuses new timers.
            this.enabled = enabled;
        }

        private void StopLoadTimeTracking()
        {
            StopAllCoroutines();
            _timers.Clear();
            _loadTimeData.Clear();
            _cleaningTimers = false;
        }

        public bool HasData()
        {
            return (_loadTimeData.Count > 0);
        }

        #endregion

        #region Tracking Logic

        public bool CanStartTimer(string key)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }

            // Duplicate keys are rejected while a timer with that key is running.
            return (!_timers.ContainsKey(key));
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Stores a timer with a key for later lookup and completion
        ///////////////////////////////////////////////////////////////////////////////////////
        public bool StartTimer(string key)
        {
            if (!CanStartTimer(key))
            {
                return false;
            }

            // create and start the timer
            Stopwatch newTimer = new Stopwatch();
            newTimer.Start();

            // save it
            _timers[key] = newTimer;

            //Wait until cleanup to check if anybody timed out
            StartCleanUpTimersIfNecessary();

            return true;
        }

        public bool CanEndTimer(string key)
        {
            return _timers.ContainsKey(key);
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// Finishes a timer with a key and cleans it up if it exists
        ///////////////////////////////////////////////////////////////////////////////
        public bool EndTimer(string key)
        {
            if (!CanEndTimer(key))
            {
                return false;
            }

            Stopwatch timer = _timers[key];
            // The elapsed time is read before Stop. A key can be reused once its timer is removed.
            CollectData(key, timer.ElapsedMilliseconds, false);
            timer.Stop();
            _timers.Remove(key);

            return true;
        }

        #endregion

        #region Cleanup
        
        /// <summary>
        /// Checks to see if we should start cleanup then calls the coroutines to do so
        /// </summary>
        private void StartCleanUpTimersIfNecessary()
        {
            // Only one cleanup coroutine runs at a time. The flag is set inside the coroutine,
            // before its first yield.
            if (!_cleaningTimers)
            {
                StartCoroutine(CleanUpTimers());
            }
        }

        /// <summary>
        /// Keep checking with a certain interval to see if any timers have been active for too long
        /// </summary>
        /// <returns>
        /// A coroutine
        /// </returns>
        private IEnumerator CleanUpTimers()
        {
            _cleaningTimers = true;
            // The loop exits once no timers remain, and the next StartTimer starts it again.
            while (_timers.Count > 0)
            {
                float timerStep = CleanupWaitTime();
                yield return new WaitForSeconds(timerStep);

                float startTime = Time.time;
                // copy keys into another array so we can change _timers as we go
                string[] ids = new string[_timers.Count];
                // Copies the keys into an array because timers are removed during the scan.
                _timers.Keys.CopyTo(ids, 0);
                foreach (string id in ids)
                {
                    Stopwatch timer = _timers[id];
                    // check to see if it's been running for waaaay too long
                    if (timer.Elapsed.TotalSeconds > maxLoadTrackingTime)
                    {
                        CollectData(id, timer.ElapsedMilliseconds, true);
                        _timers.Remove(id);
                    }

                    // check to see if we have been chopping away at the dictionary too long
                    if ((Time.time - startTime) > cleanupTime)
                    {
                        break;
                    }
                }
            }
            _cleaningTimers = false;
        }

        private float CleanupWaitTime()
        {
            // Waits half the timeout, but at least 10 s. Example: 60 s gives a wait of 30 s, so a
            // timeout can be reported up to about 30 s late.
            return Mathf.Max(maxLoadTrackingTime / 2, kMinTimerCleanup);
        }

        #endregion

        #region Collect Data

        /// <summary>
        /// Only the first data point collected after install is marked as a first launch. The flag
        /// is saved in PlayerPrefs.
        /// </summary>
        private void CollectData(string id, long timePassedMilliSec, bool timedOut = false)
        {
            bool isFirstLaunch = false;
            if (!PlayerPrefsX.GetBool("HasLaunchedBefore"))
            {
                PlayerPrefsX.SetBool("HasLaunchedBefore", true);
                isFirstLaunch = true;
            }

            _loadTimeData.Add(new LoadTimeEventMessage(id, timePassedMilliSec, timedOut, isFirstLaunch));
        }

        #endregion

        #region Push Data

        /// <summary>
        /// Returns an empty array, never null, and clears the buffer.
        /// </summary>
        public LoadTimeEventMessage[] FlushData()
        {
            LoadTimeEventMessage[] dataToFlush = new LoadTimeEventMessage[_loadTimeData.Count];
            _loadTimeData.CopyTo(dataToFlush);
            _loadTimeData.Clear();
            return dataToFlush;
        }

        #endregion
    }
}
