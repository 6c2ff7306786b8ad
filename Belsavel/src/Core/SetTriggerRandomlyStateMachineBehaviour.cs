/*
 * While the state is active, rolls once each time more than triggerChanceIntervalMs milliseconds
 * of stopwatch time have passed. Each roll sets the named trigger with probability
 * triggerChancePercent/100. The stopwatch is created on entry and restarted after every roll.
 */
using System.Diagnostics;
using UnityEngine;

namespace Belsavel.Core
{
    public class SetTriggerRandomlyStateMachineBehaviour : StateMachineBehaviour
    {
        public string parameterName;
        public int triggerChancePercent;
        public long triggerChanceIntervalMs = 1000;

        private Stopwatch _stopwatch;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_stopwatch.ElapsedMilliseconds > triggerChanceIntervalMs) {
                // The int overload gives 0 to 99, so a percent of 30 fires on 30 of the 100 values
                // and 100 or more fires on every roll.
                int randomValue = Random.Range(0, 100);

                if (randomValue < triggerChancePercent) {
                    animator.SetTrigger(parameterName);
                }

                _stopwatch.Reset();
                _stopwatch.Start();
            }
        }
    }
}
