/*
 * Tutorial action that sets the static TappableObject.disabled flag while active and clears it
 * when ended, so it affects every tappable object at once.
 */
using Belsavel.InputHandling;

namespace Belsavel.Tutorials.Actions
{
    public class TutorialActionDisableTappableObjects : TutorialAction
    {
        public TutorialActionDisableTappableObjects()
        {
        }

        public override void OnActionStarted()
        {
            TappableObject.disabled = true;
        }

        public override void OnActionEnded()
        {
            TappableObject.disabled = false;
        }
    }
}
