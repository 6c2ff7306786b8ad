using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Belsavel.PerformanceTracking.ChangeEvents;

namespace Belsavel.PerformanceTracking 
{
    /// <summary>
    /// Samples the average frame rate every timeBetweenSamples seconds and keeps its mean,
    /// variance, minimum and bucketed counts until it is flushed.
    /// </summary>
    public class FPSTracker : MonoBehaviour 
    {
        #region Constants

        /// <summary>
        /// Upper key of the catch-all bucket for rates above maxFrameRateSampleBucket.
        /// </summary>
        private const int kMaxFrameRateSample = 1000;

        #endregion

        #region Fields

        public float timeBetweenSamples = 5f;
        /// <summary>
        /// With the defaults (15, 45, step 5) the bucket keys are 20, 25, 30, 35, 40, 45 and 1000.
        /// No key is created for the min value itself, so every rate up to 20 falls into the 20
        /// bucket.
        /// </summary>
        public int minFrameRateSampleBucket = 15;
        public int maxFrameRateSampleBucket = 45;
        /// <summary>
        /// Must be positive, otherwise the bucket loop in InitFrameSamples never ends.
        /// </summary>
        public int frameRateSampleBucketStep = 5; // How many framerates to be separated by

        [ReadOnly, SerializeField]
        private int _samplesTaken;

        [ReadOnly, SerializeField]
        private float _frameRateAverage;

        [SerializeField, ReadOnly]
        private float _frameRateMin = float.MaxValue;

        /// <summary>
        /// Welford's sum of squared differences from the mean. Dividing it by the sample count
        /// gives the population variance.
        /// </summary>
        [ReadOnly, SerializeField]
        private float _frameRateVarianceSum;

        protected SortedDictionary<int, int> _frameRateCounts = new SortedDictionary<int, int>();
        protected SortedDictionary<int, float> _frameRateTimes = new SortedDictionary<int, float>();

        private int _frameLastSampleTaken;
        private float _timeLastSampleTaken;

        #endregion

        #region Properties/Constructor

        public FPSTracker()
        {
        }

        public bool IsFPSTrackingEnabled { get; private set; }

        #endregion

        #region Setup

        void Awake()
        {
            InitFrameSamples();
        }

        #endregion

        #region Public Functions

        ////////////////////////////////////////////////////////////////////////////////////////
        /// The difference between StopTracking with ResetTracking are :
        /// StopTracking calls : stops the trackingSamples coroutine, sets "IsFPSTrackingEnabled" as false
        /// StopTracking uses stop tacking functionality then calls a Reset
        ///////////////////////////////////////////////////////////////////////////////////////
        public void SetEnableFPSTracking(bool enabled)
        {
            // Only acts on a state change, so repeated calls neither restart the coroutine nor
            // wipe data.
            if (IsFPSTrackingEnabled != enabled)
            {
                if (enabled)
                {
                    StartTracking();
                }
                else
                {
                    StopTracking();
                }
            }
        }


        ////////////////////////////////////////////////////////////////////////////////////////
        /// Wipes out any data and restarts the "timer" so we still sample correctly
        ///////////////////////////////////////////////////////////////////////////////////////
        public void ResetTracking()
        {
            _samplesTaken = 0;
            _frameRateVarianceSum = 0;
            _frameRateAverage = 0;
            // Any real sample is lower than this, so the first sample always replaces it.
            _frameRateMin = int.MaxValue; // Setting as an obviously really high value that should get overriden by the first sample
            _frameRateCounts = new SortedDictionary<int, int>();
            _frameRateTimes = new SortedDictionary<int, float>();
            // The dictionaries were just replaced with empty ones, so this refills the bucket
            // keys.
            InitFrameSamples();
            // Restarts the interval so the next sample does not include frames from before the
            // reset.
            UpdateSampleTakenMetaInfo();
        }

        #endregion

        #region Private Sampling Functions 

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Stop again refers to the coroutine to stop sampling framerated
        ///////////////////////////////////////////////////////////////////////////////////////
        private void StopTracking()
        {
            // Cleared before the coroutine stops, so the while loop in TakeSamples would also exit
            // on its own.
            IsFPSTrackingEnabled = false;
            ResetTracking();
            StopAllCoroutines();
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Start again refers to the coroutine to start sampling framerated
        ///////////////////////////////////////////////////////////////////////////////////////
        private void StartTracking()
        {
            if (IsFPSTrackingEnabled) 
            {
                StopTracking();
            }

            IsFPSTrackingEnabled = true;
            // The first wait in TakeSamples is a full interval before the first sample is taken.
            StartCoroutine(TakeSamples());
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Check if tracking has entries in it 
        ///////////////////////////////////////////////////////////////////////////////////////
        public bool HasData()
        {
            return (_samplesTaken > 0);
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        /// Sets up a loop to keep track of framerate samples.  We can change the time to take samples to be
        /// as high or as low as we need in the future.
        ///////////////////////////////////////////////////////////////////////////////////////
        public IEnumerator TakeSamples()
        {
            // Marks the start of the first interval from the moment tracking begins.
            UpdateSampleTakenMetaInfo();

            yield return new WaitForSeconds(timeBetweenSamples);
            while (IsFPSTrackingEnabled)
            {
                TakeSample();
                yield return new WaitForSeconds(timeBetweenSamples);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        /// Take a sample of the frame rate
        /////////////////////////////////////////////////////////////////////////////////
        public void TakeSample()
        {
            // Example: 150 frames over 5 s gives 30 fps. If no time has passed, the division by
            // zero gives infinity or NaN.
            int frameCount = Time.frameCount - _frameLastSampleTaken; // how many frames have been sampled since last time
            float time = Time.time - _timeLastSampleTaken;
            float sampleFrameRate = frameCount / time;
            // Incremented before the stats update, because the running mean divides by the new
            // count.
            _samplesTaken++;

            UpdateFrameRateStats(sampleFrameRate);
            IncrementFrameRateCounts(sampleFrameRate, time);
            // Must run after the counts and stats are updated, since they use the interval
            // measured from the previous marks.
            UpdateSampleTakenMetaInfo();
        }

        ////////////////////////////////////////////////////////////////////////////////
        ///  IMPORTANT -- This must come after we check for frame rate counts and times
        /// Updates time and frame counters for last sample
        //////////////////////////////////////////////////////////////////////////////
        private void UpdateSampleTakenMetaInfo()
        {
            _timeLastSampleTaken = Time.time;
            _frameLastSampleTaken = Time.frameCount;
        }

        private void UpdateFrameRateStats(float frameRate)
        {
            // update min
            if (frameRate < _frameRateMin) 
            {
                _frameRateMin = frameRate;
            }

            // Algorithm for making a running average 
            // Keeping old value of average to be used for variance calculation
            float frameRateAvgOld = _frameRateAverage;
            // Running mean: avg += (x - avg) / n. Example: an avg of 30 with x = 40 and n = 2
            // gives 35.
            _frameRateAverage += (frameRate - _frameRateAverage) / _samplesTaken;

            // Algorithm for making a running standard deviation
            _frameRateVarianceSum += (frameRate - frameRateAvgOld) * (frameRate - _frameRateAverage);
        }

        #endregion

        #region Private Counter Functions 

        ///////////////////////////////////////////////////////////////////////////////////////
        /// Since sample frame rates vary greatly, we just want to see how much each general frame
        /// rate is expected to affect the gameplay experience.
        ///////////////////////////////////////////////////////////////////////////////////////
        private void IncrementFrameRateCounts(float frameRate, float seconds)
        {
            // Find the SampleFrameRate bucket this should be in
            foreach (int frameRateCountKey in _frameRateCounts.Keys)
            {
                // Keys are iterated in ascending order, so a rate goes to the smallest key that is
                // not below it. Example: 27 fps goes into 30. A NaN rate matches no bucket.
                if (frameRate <= frameRateCountKey)
                {
                    _frameRateCounts[frameRateCountKey] = _frameRateCounts[frameRateCountKey] + 1;
                    // Adds the length of the interval, so bucket times add up to the sampled time.
                    _frameRateTimes[frameRateCountKey] = _frameRateTimes[frameRateCountKey] + seconds;

                    break;
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        /// Init frame rate dicts for counts and total time spent at sample frame rate
        ///////////////////////////////////////////////////////////////////////////////////////
        private void InitFrameSamples()
        {
            // Only builds the buckets when empty, so calling this again keeps any existing counts.
            if (_frameRateCounts.Count == 0)
            {
                int i = minFrameRateSampleBucket + frameRateSampleBucketStep;
                while (i <= maxFrameRateSampleBucket)
                {
                    _frameRateCounts[i] = 0; 
                    _frameRateTimes[i] = 0f;
                    i += frameRateSampleBucketStep;
                }

                // add in a max value as a catch-all for the framerates above maxFrameRateSampleBucket
                _frameRateCounts[kMaxFrameRateSample] = 0;
                _frameRateTimes[kMaxFrameRateSample] = 0f;
            }
        }

        #endregion

        #region Pushing Out Data

        ///////////////////////////////////////////////////////////////////////////////////////
        /// Packages FPS sample tracking into message and returns.
        /// Progress tracking for the framerate samples are reset with an init call.
        ///////////////////////////////////////////////////////////////////////////////////////
        public FPSSampleMessage FlushData()
        {
            
            // Returns null when there are no samples, and leaves the state untouched.
            if (_samplesTaken <= 0)
            {
                return null;
            }

            FPSSampleMessage data = new FPSSampleMessage();

            
            data.fpsAvg = _frameRateAverage;
            data.fpsMin = _frameRateMin;
            data.fpsStdDeviation = FrameRateStdDeviation();


            // Both dictionaries share the same keys. If their sizes differ, the bucket arrays are
            // left null.
            if (_frameRateCounts.Count == _frameRateTimes.Count)
            {
                data.fpsBuckets = new int[_frameRateCounts.Count];
                data.fpsBucketCounts = new int[_frameRateCounts.Count];
                data.fpsBucketTimes = new float[_frameRateCounts.Count];

                int i = 0;
                foreach (int frameRateSampleBucketMax in _frameRateCounts.Keys)
                {
                    data.fpsBuckets[i] = frameRateSampleBucketMax;
                    data.fpsBucketCounts[i] = _frameRateCounts[frameRateSampleBucketMax];
                    data.fpsBucketTimes[i] = _frameRateTimes[frameRateSampleBucketMax];
                    i++;
                }
            }

            // Flushing clears all statistics, so each message covers a disjoint span of time.
            ResetTracking();
            return data;
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        /// Uses Algorithm for calculating Standard Deviation for FPS data 
        ///////////////////////////////////////////////////////////////////////////////////////
        private float FrameRateStdDeviation()
        {
            if (_samplesTaken == 0)
            {
                return 0;
            }

            // Population standard deviation. Example: samples 30 and 40 give a sum of 50, and
            // sqrt(50 / 2) is about 5.
            return Mathf.Sqrt(_frameRateVarianceSum / _samplesTaken);
        }

        #endregion
    }
}
