/*
 * Runs a tutorial as a list of steps plus tutorial-wide actions, driven by Unity's frame loop.
 * Play creates a GameObject with a hidden MonoBehaviour whose Update and OnDestroy are forwarded
 * here. Each frame the current step is updated, and once it is finished the next step is entered
 * through a delayed coroutine. An out-of-range step index makes CurrentStep a NullTutorialStep,
 * which is how IsPlaying tells that nothing is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using UnityEngine;

namespace Belsavel.Tutorials
{
    public class Tutorial : ITutorial
    {
        /// <summary>
        /// Forwards Unity's Update and OnDestroy callbacks as events. Both start with an empty
        /// handler, so raising them never hits a null delegate.
        /// </summary>
        private class TutorialBehaviour : MonoBehaviour
        {
            public event Action OnUpdateEvent = () => { };
            public event Action OnDestroyEvent = () => { };

            private void Update()
            {
                OnUpdateEvent();
            }

            private void OnDestroy()
            {
                OnDestroyEvent();
            }
        }

        private int _currentStepIndex = -1;
        private List<ITutorialStep> _steps = new List<ITutorialStep>();
        private List<ITutorialAction> _actions = new List<ITutorialAction>();

        public event Action<ITutorial, ITutorialStep> TutorialAdvancedToStep = (a, b) => {};
        public event Action<ITutorial> TutorialSkipped = (a) => {};
        public event Action<ITutorial> TutorialComplete = (a) => {};

        private TutorialBehaviour _behaviour;

        public Tutorial(int id)
        {
            TutorialId = id;
        }

        public ITutorialStep CurrentStep
        {
            get
            {
                if (_currentStepIndex < 0 || _currentStepIndex >= _steps.Count)
                {
                    return new NullTutorialStep();
                }

                return _steps[_currentStepIndex];
            }
        }

        public int TutorialId { get; private set; }

        /// <summary>
        /// Runs each frame, but does nothing once the index is out of range, such as after the last
        /// step or after OnDestroy has reset it.
        /// </summary>
        private void HandleBehaviourUpdate()
        {
            if (!IsPlaying())
            {
                return;
            }

            CurrentStep.OnUpdate();

            if (!CurrentStep.IsFinished())
            {
                return;
            }

            GoToNextStep();
        }

        private void HandleBehaviourDestroy()
        {
            // Unity defers Destroy to the end of the frame, so the index only drops to -1 then,
            // after the tutorial has already ended.
            _currentStepIndex = -1;
        }

        public void Play()
        {
            var go = new GameObject("Tutorial_" + TutorialId);
            _behaviour = go.AddComponent<TutorialBehaviour>();

            _behaviour.OnUpdateEvent += HandleBehaviourUpdate;
            _behaviour.OnDestroyEvent += HandleBehaviourDestroy;

            // Tutorial-wide actions all start before the first step is entered, and are reverted
            // only in HandleTutorialEnded.
            foreach (var action in _actions)
            {
                action.OnActionStarted();
            }

            GoToNextStep();
        }

        public bool PlayFromStep(int stepId)
        {
            int checkpointIndex = -1;
            bool stepFound = false;

            // Finds the last checkpoint at or before the requested step. For steps A(checkpoint),
            // B, C(checkpoint), D, asking for D gives index 2, so play resumes at C.
            for (var i = 0; i < _steps.Count; i++)
            {
                if (_steps[i].IsCheckpoint)
                {
                    checkpointIndex = i;
                }

                if (_steps[i].StepId == stepId)
                {
                    stepFound = true;
                    break;
                }
            }

            if (!stepFound)
            {
                Stop();
                return false;
            }

            // A step with no checkpoint at or before it can't be resumed, so the tutorial is
            // stopped as if skipped.
            if (checkpointIndex == -1)
            {
                Stop();
                return false;
            }

            // Play is going to advance the step, subtract one.
            _currentStepIndex = checkpointIndex - 1;

            Play();

            return true;
        }

        public void Stop()
        {
            CurrentStep.OnStepExit();

            HandleTutorialEnded();

            TutorialSkipped(this);
        }

        public void GoToNextStep()
        {
            CurrentStep.OnStepExit();

            _currentStepIndex++;

            if (_currentStepIndex >= _steps.Count)
            {
                HandleTutorialEnded();

                TutorialComplete(this);
            }
            else
            {
                // With zero delay, Unity runs the coroutine up to its first yield inside
                // StartCoroutine, so the step is entered before TutorialAdvancedToStep fires. With
                // a delay, the event fires first.
                PlayStepAfterDelay();

                TutorialAdvancedToStep(this, CurrentStep);
            }
        }

        public void ReloadCurrentStep()
        {
            CurrentStep.OnStepExit();
            CurrentStep.OnStepEnter();
        }

        private void PlayStepAfterDelay()
        {
            _behaviour.StartCoroutine(PlayStepAfterDelayAsync());
        }

        private IEnumerator PlayStepAfterDelayAsync()
        {
            if (CurrentStep.Delay.Equals(0f))
            {
                CurrentStep.OnStepEnter();
                yield break;
            }

            // CurrentStep is read again after the wait, so whichever step is current when the wait
            // ends is the one entered.
            yield return new WaitForSeconds(CurrentStep.Delay);

            CurrentStep.OnStepEnter();
        }

        private void HandleTutorialEnded()
        {
            foreach (var action in _actions)
            {
                if (!action.RevertsOnEnded)
                {
                    // Don't revert this action.
                    continue;
                }

                action.OnActionEnded();
            }

            if (_behaviour == null)
            {
                return;
            }

            GameObject.Destroy(_behaviour);

            _behaviour = null;
        }

        public bool IsPlaying()
        {
            return CurrentStep.GetType() != typeof (NullTutorialStep);
        }

        public void AddStep(ITutorialStep step)
        {
            _steps.Add(step);
        }

        public void AddAction(ITutorialAction action)
        {
            _actions.Add(action);
        }
    }

}
