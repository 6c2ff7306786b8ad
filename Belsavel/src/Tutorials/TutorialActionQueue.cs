/*
 * Runs queued tutorial actions one after another as a small state machine advanced by Update
 * calls. Each action waits for its DelayMs, is started, and must report finished loading before
 * the next one is taken. Started actions move to a processed queue, whose members are checked for
 * exit conditions and reverted by FinishProcessing. StartProcessing must be called after actions
 * are added, or Update does nothing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Belsavel.Core;

namespace Belsavel.Tutorials
{
    public class TutorialActionQueue
    {
        private Queue<ITutorialAction> _pendingActions = new Queue<ITutorialAction>();
        private Queue<ITutorialAction> _processedActions = new Queue<ITutorialAction>();

        private ITutorialAction _currentAction;
        private Stopwatch _stopWatch = new Stopwatch();

        /// <summary>
        /// Defaults to Idle, the first enum member. Idle and FinishedProcessing make Update do
        /// nothing.
        /// </summary>
        private State _currentState;

        private enum State
        {
            Idle,
            TransitioningToNextAction,
            WaitingForActionDelay,
            WaitingForActionFinishedLoading,
            FinishedProcessing
        }

        public void AddAction(ITutorialAction action)
        {
            _pendingActions.Enqueue(action);
        }

        public void StartProcessing()
        {
            if (_pendingActions.IsEmpty())
            {
                return;
            }

            _currentState = State.TransitioningToNextAction;
        }

        /// <summary>
        /// Each call moves at most one state forward. An action with DelayMs 0 still spends one
        /// call being dequeued, one being started and at least one waiting on loading.
        /// </summary>
        public void Update()
        {
            switch (_currentState)
            {
                case State.TransitioningToNextAction:
                    HandleTransitionToNextAction();
                    break;
                case State.WaitingForActionDelay:
                    HandleWaitingForActionDelay();
                    break;
                case State.WaitingForActionFinishedLoading:
                    HandleWaitingForActionFinishedLoading();
                    break;
            }
        }

        public void FinishProcessing()
        {
            foreach (var action in _processedActions)
            {
                if (!action.RevertsOnEnded)
                {
                    // Don't revert this action.
                    continue;
                }
                action.OnActionEnded();
            }

            _processedActions.Clear();
        }

        private void HandleTransitionToNextAction()
        {
            // The previous action is recorded only after it finished loading, since this state is
            // reached only from the loading wait or from StartProcessing.
            if (_currentAction != null)
            {
                _processedActions.Enqueue(_currentAction);
            }

            if (_pendingActions.IsEmpty())
            {
                _currentState = State.FinishedProcessing;
                return;
            }

            _currentAction = _pendingActions.Dequeue();
            _stopWatch.Reset();
            _stopWatch.Start();
            _currentState = State.WaitingForActionDelay;
        }

        private void HandleWaitingForActionDelay()
        {
            // With DelayMs 500, calls made before 500 ms have passed since dequeue return here;
            // the first call at or after 500 ms starts the action.
            if (_stopWatch.ElapsedMilliseconds < _currentAction.DelayMs)
            {
                return;
            }

            _currentAction.OnActionStarted();

            _currentState = State.WaitingForActionFinishedLoading;
        }

        private void HandleWaitingForActionFinishedLoading()
        {
            if (!_currentAction.IsFinishedLoading())
            {
                return;
            }

            _currentState = State.TransitioningToNextAction;
        }

        public bool HasProcessedAllActions()
        {
            // True as soon as the last action is dequeued, even while it still waits for its delay
            // or loading.
            return _pendingActions.IsEmpty();
        }

        public bool AreAllExitConditionsMet()
        {
            if (_currentState != State.FinishedProcessing)
            {
                return false;
            }

            foreach (var action in _processedActions)
            {
                if (!action.IsExitConditionMet())
                {
                    return false;
                }
            }

            return true;
        }
    }
}
