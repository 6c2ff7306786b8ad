/*
 * Writes a random integer into a named animator parameter at one chosen moment. That moment is
 * entering or leaving the state, or entering or leaving the enclosing state machine. Each of the
 * four callbacks compares setTiming with its own case, so only the selected one sets the value.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public class RandomIntParameterStateMachineBehaviour : StateMachineBehaviour
    {
        public string parameterName;
        public int minValue;
        public int maxValue;
        public SetParameterTiming setTiming;
        
        public enum SetParameterTiming
        {
            OnEnter,
            OnExit,
            OnStateMachineEnter,
            OnStateMachineExit
        }
      
        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            if (setTiming == SetParameterTiming.OnStateMachineEnter) {
                SetRandomValue(animator);
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (setTiming == SetParameterTiming.OnEnter) {
                SetRandomValue(animator);
            }
        }
        
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (setTiming == SetParameterTiming.OnExit) {
                SetRandomValue(animator);
            }
        }
        
        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
            if (setTiming == SetParameterTiming.OnStateMachineExit) {
                SetRandomValue(animator);
            }
        }

        private void SetRandomValue(Animator animator)
        {
            // Random.Range with int arguments excludes the upper bound, hence the +1: minValue 1
            // and maxValue 3 yields 1, 2 or 3.
            int randomValue = Random.Range(minValue, maxValue + 1);
            animator.SetInteger(parameterName, randomValue);
        }
    }
}
