/*
 * Works out the seconds left from a stored end time against TimeUtils.Now every frame, and acts
 * only when that number changes: it rewrites the label text and runs the tick callback.
 * SetupCountdown has to be called first, because Update does nothing until it sets _counting.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
    /// <summary>
    /// Shows the time left until a moment and counts it down; every second that passes is
    /// reported through OnCountingDown, and reaching zero through OnCountdownComplete, once.
    /// </summary>
    public class CountdownLabel : MonoBehaviour
    {
        public delegate void OnCountingDown(long timeRemaining);
        public delegate void OnCountdownComplete();

        [SerializeField]
        private FontController _label;

        private long _endTime;
        /// <summary>
        /// -1 can never equal a remaining time clamped at zero, so the first UpdateCountdown after
        /// setup always shows and reports.
        /// </summary>
        private long _shownTimeRemaining = -1;
        private bool _counting;
        private OnCountingDown _onCountingDown;
        private OnCountdownComplete _onCountdownComplete;

        /// <summary>
        /// timeLeft is in seconds from now.
        /// </summary>
        public void SetupCountdown(long timeLeft, OnCountingDown onCountingDown, OnCountdownComplete onCountdownComplete)
        {
            _endTime = TimeUtils.Now + timeLeft;
            _onCountingDown = onCountingDown;
            _onCountdownComplete = onCountdownComplete;
            _shownTimeRemaining = -1;
            _counting = true;
            UpdateCountdown();
        }

        void Update()
        {
            if (_counting)
            {
                UpdateCountdown();
            }
        }

        private void UpdateCountdown()
        {
            // Clamped at zero, so a past end time or a negative timeLeft shows 0 and completes at
            // once; for example, end 100 and now 103 gives 0.
            long timeRemaining = System.Math.Max(0, _endTime - TimeUtils.Now);
            if (timeRemaining == _shownTimeRemaining)
            {
                return;
            }
            _shownTimeRemaining = timeRemaining;
            if (_label != null)
            {
                _label.text = TimeUtils.FormatShortTimeString((int)timeRemaining);
            }
            if (_onCountingDown != null)
            {
                _onCountingDown(timeRemaining);
            }
            // Clearing _counting stops Update from calling again, so completion fires once per
            // setup.
            if (timeRemaining == 0)
            {
                _counting = false;
                if (_onCountdownComplete != null)
                {
                    _onCountdownComplete();
                }
            }
        }
    }
}
