/*
 * One-shot component that calls a callback after a delay in seconds. The delay is given directly,
 * or as an absolute time on the TimeUtils.Now clock; results below zero are clamped to zero. A
 * setup method must run before Unity calls Start, because Start reads _timeLeft once to launch the
 * coroutine. Expire skips the callback when the component is not active and enabled, but it still
 * destroys the component.
 */
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
    public class Timer : MonoBehaviour
    {
        public delegate void OnExpire();

        private long _timeLeft;
        private OnExpire onExpire;
        private bool _isSet;

        private long ExpireTime
        {
            set { Delay = value - TimeUtils.Now; }
        }
        private long Delay
        {
            set { _timeLeft = value <= 0 ? 0 : value; }
        }

        public void SetupTimerWithDelay(long delay, OnExpire onExpire)
        {
            Delay = delay;
            this.onExpire = onExpire;
            _isSet = true;
        }
        public void SetupTimerWithExpireTime(long expireTime, OnExpire onExpire)
        {
            ExpireTime = expireTime;
            this.onExpire = onExpire;
            _isSet = true;
        }

        private IEnumerator ExpireAfterDelay(long delay)
        {
            // With a zero delay, Expire runs inside Start itself, because the coroutine executes
            // until its first yield.
            if (delay != 0)
            {
                yield return new WaitForSeconds(delay);
            }
            Expire();
        }
        private void Start()
        {
            StartCoroutine(ExpireAfterDelay(_timeLeft));
        }

        private void Expire()
        {
            if (isActiveAndEnabled && onExpire != null)
            {
                onExpire();
            }

            Destroy(this);
        }
    }
}
