/*
 * Implements ITutorial with members that do nothing: its id is 0, it never reports playing, it
 * ignores added steps and actions, and it never raises its events.
 */
using System;

namespace Belsavel.Tutorials
{
    public class NullTutorial : ITutorial
    {
        public event Action<ITutorial, ITutorialStep> TutorialAdvancedToStep;
        public event Action<ITutorial> TutorialSkipped;
        public event Action<ITutorial> TutorialComplete;

        public int TutorialId
        {
            get { return 0; }
        }

        public void Play() {} 
        /// <summary>
        /// Reports success for any step id, though nothing plays.
        /// </summary>
        public bool PlayFromStep(int stepId) { return true; }
        public void Stop() {}

        public void AddStep(ITutorialStep step) {}
        public void AddAction(ITutorialAction action) {}

        public bool IsPlaying() { return false; }
    }
}
